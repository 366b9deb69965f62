/// <summary>
/// 音乐名称
/// </summary>
public static class SoundName
{
    // 后缀格式
    private const string Suffix_MP3 = ".mp3";

    /// <summary>
    /// 主场景背景音乐
    /// </summary>
    public const string MainBGM = "main_bgm.mp3";

    /// <summary>
    /// 普通点击音效
    /// </summary>
    public const string ClickBtn = "click_btn.mp3";

    /// <summary>
    /// 普通点击音效2
    /// </summary>
    public const string ClickBtn2 = "click_btn_2.mp3";

    /// <summary>
    /// 献祭音效
    /// </summary>
    public const string Sacrifice = "sacrifice.mp3";

    /// <summary>
    /// 切换勋章音效
    /// </summary>
    public const string SwitchBadgeToggle = "switchBadgeToggle.mp3";

    /// <summary>
    /// 切换猪仔界面音效
    /// </summary>
    public const string SwitchMonster = "switchMonster.mp3";

    /// <summary>
    /// 科技
    /// </summary>
    public const string Tech = "tech.mp3";

    /// <summary>
    /// 升级猪仔界面
    /// </summary>
    public const string UpgradeMonster = "upgradeMonster.mp3";
    /// <summary>
    /// 挑战中一次击败和切换关卡
    /// </summary>
    public const string Challenge = "challenge.mp3";
    /// <summary>
    /// 刷怪播放特效
    /// </summary>
    public const string challengeFlow = "challengeFlow.mp3";
    /// <summary>
    /// 离线奖励领取视频成功播放
    /// </summary>
    public const string getofflineReward = "getofflineReward.mp3";
    /// <summary>
    /// 可以进行下一个突破阶段（播放文字特效动画）
    /// </summary>
    public const string ableToBreakThrough = "ableToBreakThrough.mp3";
    /// <summary>
    /// 解锁信息界面
    /// </summary>
    public const string unlockMonster = "unlockMonster.mp3";
    /// <summary>
    /// Like every entry, the value is the full file name with its .mp3 extension, the same text
    /// Suffix_MP3 holds, and its casing is part of it, as switchMonster.mp3 beside click_btn.mp3
    /// shows, so a new entry must spell its file exactly, extension included.
    /// </summary>
    public const string gather = "gather.mp3";
}
