/*
 * Notifies an entity's own Tech listeners when a Tech component is added to it, passing the entity
 * and its techIdList.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TechEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<ITechListener> _listenerBuffer;

    public TechEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<ITechListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Tech.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may be gone since the
        // collector caught the entity.
        return entity.hasTech && entity.hasTechListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.tech;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // The copy lets a listener edit the original list during its callback.
            _listenerBuffer.AddRange(entity.techListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnTech(entity, eventComponent.techIdList);
            }
        }
    }
}
