/*
 * Registers the game's shared UI prefabs, each path paired with a view type, plus one untyped
 * prefab, through the AssetLoaderManagerBase methods. All registration happens in the constructor,
 * which ends with the Start_Loading user trace. It runs once, the first time Instance is read.
 */
using Belsaro;

public class CommonAssetLoaderManager : AssetLoaderManagerBase
{
    private static CommonAssetLoaderManager _instance;

    /// <summary>
    /// Created lazily on first read; later reads return the same object.
    /// </summary>
    public static CommonAssetLoaderManager Instance => _instance ?? (_instance = new CommonAssetLoaderManager());

    public CommonAssetLoaderManager()
    {
        //Common
        addUIPrefab("Common/AutoAlertUIFlow", typeof(AutoAlertUIFlow));
        
        //Login
        addUIPrefab("Login/LoginUIScene",				typeof(LoginUIScene));

        //Main
        addUIPrefab("Main/MainUIScene",					typeof(MainUIScene));
        addUIPrefab("Main/MainTabToggleUITpl",          typeof(MainTabToggleUITpl));
        addUIPrefab("Main/SideMenuButtonUITpl",         typeof(SideMenuButtonUITpl));
        addUIPrefab("Main/TestUIDialog", 				typeof(TestUIDialog));
        addUIPrefab("Main/ScoreInfoUIDialog", 			typeof(ScoreInfoUIDialog));
        
        //Settings
        addUIPrefab("Settings/SettingUIDialog", 		typeof(SettingUIDialog));
        // Sits in the Common folder though grouped with settings; GameRunner shows it through
        // PopUpManager when Escape is pressed in the Windows editor.
        addUIPrefab("Common/ExitConfirmUIDialog",       typeof(ExitConfirmUIDialog));

        //User
        addUIPrefab("User/UserCreateUIDialog",			typeof(UserCreateUIDialog));

        
        //User
        addUIPrefab("User/UserPortraitSelectorUITpl",	typeof(UserPortraitSelectorUITpl));
        
        //Monster
        addUIPrefab("Monster/MonsterItemUITpl",	        typeof(MonsterItemUITpl));

        //Tech
        addUIPrefab("Tech/TechItemUITpl",               typeof(TechItemUITpl));

        //Challenge
        addUIPrefab("Challenge/ChallengePassiveItemUITpl",        typeof(ChallengePassiveItemUITpl));
        addUIPrefab("Challenge/ChallengeActiveItemUITpl",        typeof(ChallengeActiveItemUITpl));
        addUIPrefab("Challenge/ChallengeMonsterSelectorUITpl",        typeof(ChallengeMonsterSelectorUITpl));
        // This is the flow that ClientEventListener shows for each completed challenge.
        addUIPrefab("Challenge/ChallengeCompleteUIFlow",        typeof(ChallengeCompleteUIFlow));
        addUIPrefab("Challenge/EntireChallengeUIDialog",typeof(EntireChallengeUIDialog));
        addUIPrefab("Challenge/EntireChallengeItemUITpl",typeof(EntireChallengeItemUITpl));
        addUIPrefab("Challenge/ChallengeNebulaItemUITpl",typeof(ChallengeNebulaItemUITpl));
        addUIPrefab("Challenge/ChallengeNebulaLineUITpl",typeof(ChallengeNebulaLineUITpl));

        //Sacrifice
        addUIPrefab("Sacrifice/SacrificeConfirmUIDialog",        typeof(SacrificeConfirmUIDialog));
        addUIPrefab("Sacrifice/SacrificeSpeedUpConfirmUIDialog",        typeof(SacrificeSpeedUpConfirmUIDialog));
        addUIPrefab("Sacrifice/SacrificeResultUIDialog",        typeof(SacrificeResultUIDialog));
        addUIPrefab("Sacrifice/SacrificeMonsterItemUITpl",        typeof(SacrificeMonsterItemUITpl));
        
        //Badge
        addUIPrefab("Badge/BadgeItemUITpl",        typeof(BadgeItemUITpl));
        addUIPrefab("Badge/MainPageBadgNeirongUIFlow", typeof(MainPageBadgNeirongUIFlow));
        
        //离线奖励
        addUIPrefab("OfflineReward/OffLineResultUIDialog",typeof(OffLineResultUIDialog));
        addUIPrefab("OfflineReward/OffLineRewardUIDialog",typeof(OffLineRewardUIDialog));
        // 新手引导
        addUIPrefab("Guide/DialogueUIDialog",typeof(DialogueUIDialog));
        addUIPrefab("Guide/OperationGuideUIDialog",typeof(OperationGuideUIDialog));
        // Every typed entry uses addUIPrefab; only the MonsterField prefab below goes through
        // addPrefab, and it carries no type.
        addUIPrefab("Guide/NewbieGuideCompleteUIDialog",typeof(NewbieGuideCompleteUIDialog));
        
        // 游戏区
        addPrefab("MonsterField/MonsterField");
        
        // Logged after every registration above.
        LogUtils.LogUserTrace(NewUserTrace.Start_Loading);
    }
}
