/*
 * Whenever any entity's ChallengeInfo component is added or replaced, refreshes the Challenge
 * output-value and output-time multipliers of every entity in the Monster group. Value rates from
 * ChallengeUtils are passed on as they are, while time rates are converted to double first.
 */
using System.Collections.Generic;
using Entitas;

public class ChallengeReactiveSystem : ReactiveSystem<GameEntity>
{
    /// <summary>
    /// Group obtained once from the context, which keeps it current, so each run sees the present
    /// set of monsters.
    /// </summary>
    private readonly IGroup<GameEntity> monsterGroup;

    public ChallengeReactiveSystem(Contexts contexts) : base(contexts.game)
    {
        monsterGroup = contexts.game.GetGroup(GameMatcher.Monster);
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
        return entity.hasChallengeInfo;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.ChallengeInfo);
    }

    private void Process(GameEntity e)
    {
        // The collected entity itself is not read; each one triggers a full pass over all
        // monsters, so several changes in one frame repeat the same work.
        foreach (var monsterEntity in monsterGroup.GetEntities())
        {
            var monsterId = monsterEntity.monster.id;

            var valueRate = ChallengeUtils.GetMonsterOutputValueChallengeRate(monsterId);
            MonsterUtils.UpdateOutputValueMultipliers(monsterId, OutputValueMultiplierType.Challenge, valueRate);

            var timeRate = ChallengeUtils.GetMonsterOutputTimeChallengeRate(monsterId).ToDouble();
            MonsterUtils.UpdateOutputTimeMultipliers(monsterId, OutputTimeMultiplierType.Challenge, timeRate);
        }
    }
}
