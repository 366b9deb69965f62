/*
 * Notifies an entity's own LevelInfo listeners when a LevelInfo component is added to it, passing
 * the entity with its current and next level.
 */
using System.Collections.Generic;
using Entitas;

public sealed class LevelInfoEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<ILevelInfoListener> _listenerBuffer;

    public LevelInfoEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<ILevelInfoListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.LevelInfo.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after the collector caught the entity.
        return entity.hasLevelInfo && entity.hasLevelInfoListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.levelInfo;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Copying first means a callback that edits the original list cannot break this loop.
            _listenerBuffer.AddRange(entity.levelInfoListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnLevelInfo(entity, eventComponent.currentLevel, eventComponent.nextLevel);
            }
        }
    }
}
