/*
 * Declares the listener-list components that the event systems read; each holds the listener
 * objects for one kind of change. All but AnyBreakthroughListener are read from the entity whose
 * data changed. AnyBreakthroughListener is read from separate listener entities and hears changes
 * on any entity.
 */
using System.Collections.Generic;
using Entitas;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyBreakthroughListenerComponent : IComponent
{
    /// <summary>
    /// Listeners on one listener entity; AnyBreakthroughEventSystem calls each of them for every
    /// Breakthrough added anywhere.
    /// </summary>
    public List<IAnyBreakthroughListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class DiamondListenerComponent : IComponent
{
    /// <summary>
    /// Event systems copy this list before calling it, so listeners may add or remove entries
    /// inside a callback.
    /// </summary>
    public List<IDiamondListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class FeedCostListenerComponent : IComponent
{
    public List<IFeedCostListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class FeederListenerComponent : IComponent
{
    public List<IFeederListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class LevelInfoListenerComponent : IComponent
{
    public List<ILevelInfoListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class MoneyListenerComponent : IComponent
{
    public List<IMoneyListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class OutputListenerComponent : IComponent
{
    public List<IOutputListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class OutputProceedListenerComponent : IComponent
{
    public List<IOutputProceedListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ScoreListenerComponent : IComponent
{
    public List<IScoreListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TechListenerComponent : IComponent
{
    public List<ITechListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TotalOutputSpeedListenerComponent : IComponent
{
    public List<ITotalOutputSpeedListener> value;
}

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class WeightListenerComponent : IComponent
{
    public List<IWeightListener> value;
}
