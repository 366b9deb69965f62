/*
 * Notifies an entity's own Output listeners when an Output component is added to it, passing the
 * value, the cycle time and valuePerSecond.
 */
using System.Collections.Generic;
using Entitas;

public sealed class OutputEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IOutputListener> _listenerBuffer;

    public OutputEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IOutputListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Output.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may have been removed
        // after the collector caught the entity.
        return entity.hasOutput && entity.hasOutputListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.output;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // The copy lets a listener change the original list during its callback without
            // breaking iteration.
            _listenerBuffer.AddRange(entity.outputListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnOutput(entity, eventComponent.value, eventComponent.time, eventComponent.valuePerSecond);
            }
        }
    }
}
