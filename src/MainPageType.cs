/// <summary>
/// Main pages 1 to 5 match RedDotName's MainUI constants in order.
/// </summary>
public enum MainPageType
{
    Null = 0,
    Monsters = 1,
    Tech = 2,
    Challenge = 3,
    Sacrifice = 4,
    Badge = 5
}
