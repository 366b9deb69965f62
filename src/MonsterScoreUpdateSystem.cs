/*
 * Recomputes a monster entity's Score through MonsterUtils.CalculateScore whenever its Weight or
 * Output component is added or replaced.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MonsterScoreUpdateSystem : ReactiveSystem<GameEntity>
{
    public MonsterScoreUpdateSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.ReplaceScore(MonsterUtils.CalculateScore(e));
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // The score is calculated only once Monster, Weight and Output are all present, so a
        // monster missing either stat is skipped until both exist.
        return entity.hasMonster && entity.hasWeight && entity.hasOutput;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.Weight, GameMatcher.Output));
    }
}
