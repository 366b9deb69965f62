/*
 * Notifies an entity's own Diamond listeners when a Diamond component is added to it, passing the
 * entity and the diamond value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DiamondEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IDiamondListener> _listenerBuffer;

    public DiamondEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IDiamondListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Diamond.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after the collector caught the entity.
        return entity.hasDiamond && entity.hasDiamondListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.diamond;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Listeners are called from a copy, so a callback may edit the original list without
            // breaking the loop.
            _listenerBuffer.AddRange(entity.diamondListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnDiamond(entity, eventComponent.value);
            }
        }
    }
}
