/*
 * Turns the user's Soul values into a sacrifice multiplier. It applies that multiplier under the
 * Sacrifice slot through MonsterUtils whenever Soul is set on the user entity.
 */
using System.Collections.Generic;
using Entitas;

public class UserSoulReactiveSystem : ReactiveSystem<GameEntity>
{
    private readonly GameContext _context;
    
    public UserSoulReactiveSystem(Contexts context) : base(context.game)
    {
        _context = context.game;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Soul);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUser && entity.hasSoul;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Recomputed from all three Soul fields each time, not adjusted step by step.
            var multiplier = SacrificeUtils.CalcSacrificeMultiplier(e.soul.normal, e.soul.super, e.soul.rateForNormal);

            MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Sacrifice, multiplier);
        }
    }
}
