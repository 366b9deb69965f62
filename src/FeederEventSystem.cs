/*
 * Notifies an entity's own Feeder listeners when a Feeder component is added to it, passing the
 * entity and its option.
 */
using System.Collections.Generic;
using Entitas;

public sealed class FeederEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IFeederListener> _listenerBuffer;

    public FeederEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IFeederListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Feeder.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after collection.
        return entity.hasFeeder && entity.hasFeederListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.feeder;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Iterating a copy lets listeners add or remove themselves during their callback.
            _listenerBuffer.AddRange(entity.feederListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnFeeder(entity, eventComponent.option);
            }
        }
    }
}
