/// <summary>
/// Red-dot checks of the main tabs, by the tab's RedDotName.
/// </summary>
public static class RedCheckType
{
    public const int Tech = RedDotName.MainUI_Tech;
    public const int Challenge = RedDotName.MainUI_Challenge;
    public const int Sacrifice = RedDotName.MainUI_Sacrifice;
    public const int Badge = RedDotName.MainUI_Badge;
}
