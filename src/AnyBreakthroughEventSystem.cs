/*
 * Broadcasts breakthroughs. When a Breakthrough component is added to any game entity, every
 * listener on every entity in the AnyBreakthroughListener group is told which entity changed and
 * its level. Listeners live on separate entities, not on the entity that changed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyBreakthroughEventSystem : ReactiveSystem<GameEntity>
{
    private readonly IGroup<GameEntity> _listeners;
    private readonly List<GameEntity> _entityBuffer;
    private readonly List<IAnyBreakthroughListener> _listenerBuffer;

    public AnyBreakthroughEventSystem(Contexts contexts) : base(contexts.game)
    {
        // The live group of listener entities, queried on each Execute.
        _listeners = contexts.game.GetGroup(GameMatcher.AnyBreakthroughListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyBreakthroughListener>();
        // 事件类型：Added （有些事件可能有其他事件类型）
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Breakthrough.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only the changed entity is rechecked here; it needs no listener of its own.
        return entity.hasBreakthrough;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.breakthrough;
            // GetEntities refills the reused _entityBuffer with the group's current members, so no
            // new array is made per event.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer))
            {
                // sendEvents 不缓存原列表对象的内容
                _listenerBuffer.Clear();
                // Callbacks run over a copy, so a listener may edit the original list without
                // breaking this loop.
                _listenerBuffer.AddRange(listenerEntity.anyBreakthroughListener.value);
                foreach (var listenerComponent in _listenerBuffer)
                {
                    listenerComponent.OnAnyBreakthrough(entity, eventComponent.level);
                }
            }
        }
    }
}
