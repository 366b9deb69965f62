/*
 * Keeps feed costs current. A monster entity whose Weight or FeedCostMultipliers changed has only
 * its own cost recomputed, while a change to any Feeder or Money component recomputes every
 * monster's cost.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MonsterFeedCostUpdateSystem : ReactiveSystem<GameEntity>
{
    public MonsterFeedCostUpdateSystem(Contexts contexts) : base(contexts.game)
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
        // A monster whose Weight changed passes only if it also has FeedCostMultipliers.
        return (entity.hasFeedCostMultipliers && entity.hasMonster) || entity.hasFeeder || entity.hasMoney;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
            GameMatcher.AnyOf(GameMatcher.Weight, GameMatcher.FeedCostMultipliers, GameMatcher.Feeder,
                GameMatcher.Money));
    }

    private void Process(GameEntity e)
    {
        // Monster is tested first, so a monster entity that also holds Feeder or Money updates
        // only its own cost.
        if (e.hasMonster)
        {
            MonsterUtils.UpdateFeedCost(e);
        }
        else if (e.hasFeeder)
        {
            MonsterUtils.UpdateFeedCostForAll();
        }
        else if (e.hasMoney)
        {
            MonsterUtils.UpdateFeedCostForAll();
        }
    }
}
