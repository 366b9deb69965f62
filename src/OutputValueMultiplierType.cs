/// <summary>
/// Output-value multiplier sources; only Total is explicit, the rest count 1 to 8.
/// </summary>
public enum OutputValueMultiplierType
{
    Total = 0,
    DoubleBuff, // 双倍buff
    Tech,
    Challenge,
    Sacrifice,
    Badge,
    Shop,
    Accident,
    Manager
}
