/// <summary>
/// Feed-cost multiplier kinds numbered from 0: Total, Tech and Accident.
/// </summary>
public enum FeedCostMultiplierType
{
    Total = 0,
    Tech = 1,
    Accident = 2
}
