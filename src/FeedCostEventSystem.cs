/*
 * Notifies an entity's own FeedCost listeners when a FeedCost component is added to it, passing
 * the entity, the times count and the cost.
 */
using System.Collections.Generic;
using Entitas;

public sealed class FeedCostEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IFeedCostListener> _listenerBuffer;

    public FeedCostEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IFeedCostListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.FeedCost.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may be gone since the
        // collector caught the entity.
        return entity.hasFeedCost && entity.hasFeedCostListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.feedCost;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // A copy into the reused buffer lets a callback change the original list mid-loop.
            _listenerBuffer.AddRange(entity.feedCostListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnFeedCost(entity, eventComponent.times, eventComponent.cost);
            }
        }
    }
}
