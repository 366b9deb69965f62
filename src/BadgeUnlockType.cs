/// <summary>
/// Badge unlock conditions, mostly player statistics such as unlocked monsters, chats, watched ads,
/// questions answered right or wrong, money, challenges, techs, sacrifices, score, monster level or
/// total level, plus two special badges for super sacrifice and offline reward. Unknown holds 0,
/// and Count gets 15, one past OfflineReward, so it can size a table indexed directly by the enum.
/// </summary>
public enum BadgeUnlockType
{
    /// <summary>
    /// 未知
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// 点亮图鉴——点亮id
    /// </summary>
    UnlockMonsterCount = 1,
    /// <summary>
    /// 紫兰聊天数——紫兰聊天次数
    /// </summary>
    MonsterChatCount = 2,
    /// <summary>
    /// 看广告次数
    /// </summary>
    WatchAdsCount = 3,
    /// <summary>
    /// 答对题数
    /// </summary>
    QuestionRightCount = 4,
    /// <summary>
    /// 答题失败(次数)
    /// </summary>
    QuestionWrongCount = 5,
    /// <summary>
    /// 金币（未含技能）
    /// </summary>
    MoneyCount = 6,
    /// <summary>
    /// 挑战
    /// </summary>
    ChallengeCount = 7,
    /// <summary>
    /// 技能
    /// </summary>
    TechCount = 8,
    /// <summary>
    /// 献祭
    /// </summary>
    SacrificeCount = 9,
    /// <summary>
    /// 等级=幼年
    /// </summary>
    MonsterLevel = 10,
    /// <summary>
    /// 积分
    /// </summary>
    TotalScore = 11,
    /// <summary>
    /// 总等级
    /// </summary>
    TotalLevel = 12,
    /// <summary>
    /// 特殊勋章（超级献祭）
    /// </summary>
    SuperSacrifice = 13,
    /// <summary>
    /// 特殊勋章（离线收益）
    /// </summary>
    OfflineReward = 14,
    Count
}
