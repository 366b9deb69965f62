/*
 * Recomputes the user's level through UserUtils whenever HistoryMoney is added to or replaced on
 * the user entity.
 */
using System.Collections.Generic;
using Entitas;

public class UserLevelUpdateSystem : ReactiveSystem<GameEntity>
{
    public UserLevelUpdateSystem(Contexts context) : base(context.game)
    {
    }
    
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.HistoryMoney);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUser && entity.hasHistoryMoney;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Called once per collected entity; the entity itself is not passed along.
            UserUtils.UpdateUserLevel();
        }
    }
}
