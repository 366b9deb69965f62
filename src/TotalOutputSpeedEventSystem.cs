/*
 * Notifies an entity's own TotalOutputSpeed listeners when a TotalOutputSpeed component is added
 * to it, passing the entity and the speed value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TotalOutputSpeedEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<ITotalOutputSpeedListener> _listenerBuffer;

    public TotalOutputSpeedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<ITotalOutputSpeedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.TotalOutputSpeed.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after the collector caught the entity.
        return entity.hasTotalOutputSpeed && entity.hasTotalOutputSpeedListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.totalOutputSpeed;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Iterating a copy keeps the loop valid if a callback adds or removes listeners.
            _listenerBuffer.AddRange(entity.totalOutputSpeedListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnTotalOutputSpeed(entity, eventComponent.value);
            }
        }
    }
}
