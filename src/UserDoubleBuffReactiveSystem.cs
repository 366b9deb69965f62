/*
 * When the user's DoubleBuffTime is set, applies the DoubleBuff value multiplier through
 * MonsterUtils, but only if that time is still in the future.
 */
using System.Collections.Generic;
using Entitas;

public class UserDoubleBuffReactiveSystem : ReactiveSystem<GameEntity>
{
    private readonly GameContext _context;

    public UserDoubleBuffReactiveSystem(Contexts context) : base(context.game)
    {
        _context = context.game;
    }
    
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.DoubleBuffTime);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only the user entity is handled; other entities carrying DoubleBuffTime are skipped.
        return entity.hasUser && entity.hasDoubleBuffTime;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // A time at or before now applies nothing here.
            if (e.doubleBuffTime.value > TimeUtil.now)
            {
                MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.DoubleBuff,
                    new BigNumber(GameConst.DOUBLE_BUFF_MULTIPLIER, 0));
            }
        }
    }
}
