/*
 * Reacts to entities whose Feeder component was added or replaced, passing each one that still
 * holds Feeder to Process.
 */
using System.Collections.Generic;
using Entitas;

public class FeederReactiveSystem : ReactiveSystem<GameEntity>
{
    public FeederReactiveSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            Process(e);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Checked again at execution, so an entity whose Feeder was removed after being collected
        // is skipped.
        return entity.hasFeeder;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Feeder);
    }

    private void Process(GameEntity e)
    {
    }
}
