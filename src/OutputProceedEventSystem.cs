/*
 * Notifies an entity's own OutputProceed listeners when an OutputProceed component is added to it,
 * passing the entity and the accumulated proceededTime.
 */
using System.Collections.Generic;
using Entitas;

public sealed class OutputProceedEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IOutputProceedListener> _listenerBuffer;

    public OutputProceedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IOutputProceedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.OutputProceed.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after the collector caught the entity.
        return entity.hasOutputProceed && entity.hasOutputProceedListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.outputProceed;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Iterating the copy keeps the loop valid if a callback adds or removes listeners.
            _listenerBuffer.AddRange(entity.outputProceedListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnOutputProceed(entity, eventComponent.proceededTime);
            }
        }
    }
}
