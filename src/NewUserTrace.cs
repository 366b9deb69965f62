/// <summary>
/// Ordered first-run milestones 1 to 14: activation, loading start, each module load from Common to
/// Guide, loading complete, then entering the main scene.
/// </summary>
public enum NewUserTrace
{
    Unknown = 0,

    // 玩家主动
    Active_Game = 1,

    Start_Loading = 2,
    Loading_Module_Common = 3,
    Loading_Module_Main = 4,
    Loading_Module_User = 5,

    Loading_Module_Monster = 6,
    Loading_Module_Tech = 7,
    Loading_Module_Challenge = 8,
    Loading_Module_Sacrifice = 9,
    Loading_Module_Badge = 10,
    Loading_Module_OfflineReward = 11,
    Loading_Module_Guide = 12,

    Loading_Complete = 13,

    Enter_MainUIScene = 14,
}
