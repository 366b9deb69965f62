/// <summary>
/// 大于300为对应子界面的红点
/// </summary>
public static class RedDotName
{
    /// <summary>
    /// Main-screen dots take 1 to 5 in the same order and values as MainPageType's Monsters through
    /// Badge.
    /// </summary>
    public const int MainUI_Monster = 1;
    public const int MainUI_Tech = 2;
    public const int MainUI_Challenge = 3;
    public const int MainUI_Sacrifice = 4;
    public const int MainUI_Badge = 5;
    // 挑战页面中湘阴学院切换为可交互样式
    public const int ChallengePage_Selectors = 300;
}
