/// <summary>
/// Groups all twelve event systems so they run one after another, in the order added, within a
/// single Execute. Listeners hear of a change only when this feature executes.
/// </summary>
public sealed class GameEventSystems : Feature
{
    public GameEventSystems(Contexts contexts)
    {
        // 生成的时候，按照 GameComponentsLookup 中的列表顺序生成
        Add(new AnyBreakthroughEventSystem(contexts));
        Add(new DiamondEventSystem(contexts));
        Add(new FeedCostEventSystem(contexts));
        Add(new FeederEventSystem(contexts));
        Add(new LevelInfoEventSystem(contexts));
        Add(new MoneyEventSystem(contexts));
        Add(new OutputEventSystem(contexts));
        Add(new OutputProceedEventSystem(contexts));
        Add(new ScoreEventSystem(contexts));
        Add(new TechEventSystem(contexts));
        Add(new TotalOutputSpeedEventSystem(contexts));
        Add(new WeightEventSystem(contexts));
    }
}
