/*
 * Notifies an entity's own Score listeners when a Score component is added to it, passing the
 * entity and the score value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ScoreEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IScoreListener> _listenerBuffer;

    public ScoreEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IScoreListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Score.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after collection.
        return entity.hasScore && entity.hasScoreListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.score;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Listeners are called from a copy, so a callback may change the original list
            // mid-loop.
            _listenerBuffer.AddRange(entity.scoreListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnScore(entity, eventComponent.value);
            }
        }
    }
}
