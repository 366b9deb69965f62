/*
 * Recomputes the user's score from MonsterUtils.GetTotalScore whenever a monster's Score changes.
 */
using System.Collections.Generic;
using Entitas;

public class UserScoreUpdateSystem : ReactiveSystem<GameEntity>
{
    public UserScoreUpdateSystem(Contexts contexts) : base(contexts.game)
    {
    }
    
    protected override void Execute(List<GameEntity> entities)
    {
        // The list is ignored: one recomputation covers every changed monster in the batch.
        UserUtils.UpdateScore(MonsterUtils.GetTotalScore());
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasMonster && entity.hasScore;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Score);
    }
}
