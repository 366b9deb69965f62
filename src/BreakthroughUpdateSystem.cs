/*
 * Hands every monster entity whose Breakthrough component was added or replaced to
 * ChallengeUtils.OnMonsterBreakthroughLevelChanged.
 */
using System.Collections.Generic;
using Entitas;

public class BreakthroughUpdateSystem : ReactiveSystem<GameEntity>
{
    public BreakthroughUpdateSystem(Contexts contexts) : base(contexts.game)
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
        // The filter runs when collected entities are processed, so it re-checks Breakthrough as
        // well as requiring Monster.
        return entity.hasMonster && entity.hasBreakthrough;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Breakthrough);
    }

    private void Process(GameEntity e)
    {
        ChallengeUtils.OnMonsterBreakthroughLevelChanged(e);
    }
}
