/*
 * Notifies an entity's own Weight listeners when a Weight component is added to it, passing the
 * entity and its weight value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class WeightEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IWeightListener> _listenerBuffer;

    public WeightEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IWeightListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Weight.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after collection.
        return entity.hasWeight && entity.hasWeightListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.weight;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Listeners are called from a copy, so a callback may edit the original list without
            // breaking iteration.
            _listenerBuffer.AddRange(entity.weightListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnWeight(entity, eventComponent.value);
            }
        }
    }
}
