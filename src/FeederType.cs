/// <summary>
/// Feeder options start at 1, so default(FeederType) matches no named member.
/// </summary>
public enum FeederType
{
    One = 1,
    Ten = 2,
    Hundred = 3,
    Max = 4
}
