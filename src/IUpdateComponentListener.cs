/*
 * Callback contracts for objects that react to changes on a GameEntity. Each method passes the
 * entity along with its new state, with money, cost and output as BigNumber and diamonds and
 * weight as int, so the listener never has to read the entity back to find what changed.
 */
using System.Collections.Generic;

public interface IAnyBreakthroughListener
{
    void OnAnyBreakthrough(GameEntity entity, int level);
}

public interface IDiamondListener
{
    void OnDiamond(GameEntity entity, int value);
}

public interface IFeedCostListener
{
    void OnFeedCost(GameEntity entity, int times, BigNumber cost);
}

public interface IFeederListener
{
    void OnFeeder(GameEntity entity, FeederOption option);
}

public interface ILevelInfoListener
{
    void OnLevelInfo(GameEntity entity, UserRankLevelConfig currentLevel, UserRankLevelConfig nextLevel);
}

public interface IMoneyListener
{
    void OnMoney(GameEntity entity, BigNumber value);
}

public interface IOutputListener
{
    /// <summary>
    /// Output callbacks carry the produced value, the elapsed time and the per-second rate
    /// together, so a listener can show both the total and the rate from one call.
    /// </summary>
    void OnOutput(GameEntity entity, BigNumber value, double time, BigNumber valuePerSecond);
}

public interface IOutputProceedListener
{
    void OnOutputProceed(GameEntity entity, double proceededTime);
}

public interface IRedDotListener
{
    /// <summary>
    /// Unlike the other callbacks, this one carries no entity, only whether the dot should show.
    /// </summary>
    void SetRedDotShow(bool show);
}

public interface IScoreListener
{
    void OnScore(GameEntity entity, double value);
}

public interface ITechListener
{
    /// <summary>
    /// Tech ids arrive in a SortedSet, so iteration runs in ascending id order and no id appears
    /// twice.
    /// </summary>
    void OnTech(GameEntity entity, SortedSet<int> techIdList);
}

public interface ITotalOutputSpeedListener
{
    void OnTotalOutputSpeed(GameEntity entity, BigNumber value);
}

public interface IWeightListener
{
    void OnWeight(GameEntity entity, int value);
}
