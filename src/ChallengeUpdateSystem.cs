/*
 * Hands each monster entity whose Weight component was added or replaced to
 * ChallengeUtils.OnMonsterWeightChange.
 */
using System.Collections.Generic;
using Entitas;

public class ChallengeUpdateSystem : ReactiveSystem<GameEntity>
{
    public ChallengeUpdateSystem(Contexts contexts) : base(contexts.game)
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
        // Entities that carry Weight but are not monsters are collected and then dropped by this
        // filter.
        return entity.hasMonster && entity.hasWeight;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Weight);
    }

    private void Process(GameEntity e)
    {
        ChallengeUtils.OnMonsterWeightChange(e);
    }
}
