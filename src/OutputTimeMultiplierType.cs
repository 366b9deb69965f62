/// <summary>
/// Output-time multiplier kinds: Total at 0, then Challenge and Tech.
/// </summary>
public enum OutputTimeMultiplierType
{
    Total = 0,
    Challenge = 1,
    Tech = 2,
}
