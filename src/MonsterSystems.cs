/// <summary>
/// Runs monster logic in order: recompute output, advance cooldowns, pay out ready output, then
/// update feed cost and score.
/// </summary>
public class MonsterSystems : Feature {

    public MonsterSystems(Contexts contexts) : base("Monster Systems")
    {
        Add(new OutputUpdateSystem(contexts));
        Add(new OutputProceedSystem(contexts));
        Add(new OutputSystem(contexts));

        Add(new MonsterFeedCostUpdateSystem(contexts));
        Add(new MonsterScoreUpdateSystem(contexts));
    }
}
