/*
 * Groups feeder systems: initialization first, then unlock checks, then the reaction to Feeder
 * changes.
 */
using Entitas;

public class FeederSystems : Feature
{
    public FeederSystems(Contexts contexts) : base("Feeder Systems")
    {
        Add(new FeederInitializeSystem(contexts));

        Add(new FeederUnlockSystem(contexts));
        Add(new FeederReactiveSystem(contexts));
    }
}
