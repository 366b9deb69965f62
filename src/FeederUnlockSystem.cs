/*
 * Runs feeder option unlock checks when Weight or SacrificeInfo is added or replaced: a weight
 * change leads to the Ten check and a sacrifice change to the Hundred check.
 */
using System.Collections.Generic;
using Entitas;

public class FeederUnlockSystem : ReactiveSystem<GameEntity>
{
    public FeederUnlockSystem(Contexts contexts) : base(contexts.game)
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
        return entity.hasWeight || entity.hasSacrificeInfo;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.Weight, GameMatcher.SacrificeInfo));
    }

    private void Process(GameEntity e)
    {
        // An entity holding both components runs only the Ten check, even when SacrificeInfo was
        // the one that changed, because the branch tests which component exists, not which one
        // triggered.
        if (e.hasWeight)
        {
            FeederUtils.CheckOptionUnlock_Ten();
        }
        else if(e.hasSacrificeInfo)
        {
            FeederUtils.CheckOptionUnlock_Hundred();
        }
        
    }
}
