/*
 * Recomputes badge-derived output multipliers whenever an entity's BadgeInfo component is added or
 * replaced. For each collected badge id it looks up the config, skips ids with no config and
 * output types outside 0..ADD_TYPE_MAX_OUTPUT, and multiplies the badge's output value into a
 * running product per monster id. The all-output type applies the value to every monster. Each
 * finished product is then written as that monster's Badge output-value multiplier.
 */
using System.Collections.Generic;
using Entitas;

public class BadgeMultiplierUpdateSystem : ReactiveSystem<GameEntity>
{
    public BadgeMultiplierUpdateSystem(Contexts contexts) : base(contexts.game)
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
        return entity.hasBadgeInfo;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.BadgeInfo);
    }

    private void Process(GameEntity e)
    {
        var collected = e.badgeInfo.collected;
        // Keys are monster ids, and each product starts at one, so two badges of value 2 and 3 on
        // the same monster give 6.
        var multiplierMap = new Dictionary<int, BigNumber>();

        foreach (var badgeId in collected)
        {
            var badgeConfig = BadgeConfig.Get(badgeId);
            if (badgeConfig == null)
            {
                continue;
            }

            var outputType = badgeConfig.output_type;
            if (outputType < 0 || GameConst.ADD_TYPE_MAX_OUTPUT < outputType)
            {
                continue;
            }

            // Any other in-range type is used directly as the monster id key.
            if (outputType == GameConst.ADD_TYPE_ALL_OUTPUT)
            {
                MonsterUtils.ForeachMonster(monster =>
                {
                    if (!multiplierMap.TryGetValue(monster.monster.id, out var multiplier))
                    {
                        multiplier = BigNumber.one;
                    }

                    multiplierMap[monster.monster.id] = multiplier * (double) badgeConfig.output_value;
                });
            }
            else
            {
                if (!multiplierMap.TryGetValue(outputType, out var multiplier))
                {
                    multiplier = BigNumber.one;
                }

                multiplierMap[outputType] = multiplier * new BigNumber(badgeConfig.output_value, 0);
            }
        }

        // Only monsters that appear in the map receive an update call here.
        foreach (var pair in multiplierMap)
        {
            MonsterUtils.UpdateOutputValueMultipliers(MonsterUtils.GetMonster(pair.Key),
                OutputValueMultiplierType.Badge,
                pair.Value);
        }
    }
}
