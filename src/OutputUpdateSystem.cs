/*
 * Recomputes a monster's output whenever its weight or either multiplier set changes. The value is
 * baseAdd scaled by weight and the Total value multiplier. The time is base_time scaled by the
 * Total time multiplier. Both go to MonsterUtils.UpdateOutput.
 */
using System.Collections.Generic;
using Entitas;

public class OutputUpdateSystem : ReactiveSystem<GameEntity>
{
    public OutputUpdateSystem(Contexts contexts) : base(contexts.game)
    {
    }
    
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            UpdateOutput(e);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Requires Output to exist already, so this system refreshes output but never starts it.
        return entity.hasMonster && entity.hasWeight && entity.hasOutput;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AnyOf(
            GameMatcher.Weight,
            GameMatcher.OutputValueMultipliers,
            GameMatcher.OutputTimeMultipliers
        ));
    }
    
    private void UpdateOutput(GameEntity e)
    {
        // Example: baseAdd 5, weight 3 and a Total value multiplier of 2 give 30; base_time 4 with
        // a Total time multiplier of 0.5 gives 2.
        var addValue = e.monster.config.baseAdd * (double)e.weight.value;
        if (e.hasOutputValueMultipliers)
        {
            addValue *= e.outputValueMultipliers.multipliers[OutputValueMultiplierType.Total];
        }
        
        double outputTime = e.monster.config.base_time;
        if (e.hasOutputTimeMultipliers)
        {
            outputTime *= e.outputTimeMultipliers.multipliers[OutputTimeMultiplierType.Total];
        }
        
        MonsterUtils.UpdateOutput(e, addValue, outputTime);
    }
}
