/*
 * Main game screen. On awake it adds the components for five pages, five tab toggles, six
 * side-menu buttons and the feeder widget to its child objects. It keeps the header values (name,
 * level, money, diamonds, score and hourly output) in step with the user entity through listener
 * callbacks. Showing the scene refreshes every view, attaches listeners, the online-log scheduler
 * and red-dot checks, selects the Monsters tab and checks offline rewards and the newbie guide;
 * hiding it detaches these again. A tab change flows from a toggle through OnClickTabToggle into
 * the private SwitchPage, which shows one page and records currentPageType.
 */
using System.Collections.Generic;
using Belsaro;
using UnityEngine;
using System;
using Entitas;
using DG.Tweening;

public class MainUIScene : UIBinderGenerator.MainUISceneGen, IMoneyListener, IDiamondListener, ILevelInfoListener, IScoreListener, ITotalOutputSpeedListener
{
    // 每个主页 Tab 对应界面的映射
    public readonly Dictionary<MainPageType, MainTabToggleUITpl> tabToggleMap = new Dictionary<MainPageType, MainTabToggleUITpl>();
    /// <summary>
    /// Both maps are filled during OnAwake. The public SwitchPage indexes tabToggleMap directly, so
    /// a page type with no entry throws KeyNotFoundException.
    /// </summary>
    public readonly Dictionary<MainPageType, UITemplate> pageMap = new Dictionary<MainPageType, UITemplate>();

    public static MainUIScene Instance { get; private set; }
    
    /// <summary>
    /// These are expression-bodied, so each access reads the current UserUtils.userEntity rather
    /// than a cached one. Registration and removal therefore act on whichever entity is current at
    /// that moment.
    /// </summary>
    private GameEntity userEntity => UserUtils.userEntity;
    private GameContext gameContext => Contexts.sharedInstance.game;

    public FeederUITpl feederUI { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonEntireChallenge { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonDouble { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonMatch { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonParcel { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonShop { get; private set; }
    public SideMenuButtonUITpl sideMenuButtonMail { get; private set; }

    public MainTabToggleUITpl tabToggleMonsters { get; private set; }
    public MainTabToggleUITpl tabToggleTech { get; private set; }
    public MainTabToggleUITpl tabToggleChallenge { get; private set; }
    public MainTabToggleUITpl tabToggleSacrifice { get; private set; }
    public MainTabToggleUITpl tabToggleBadge { get; private set; }

    public MainPageMonsterUITpl pageMonster { get; private set; }
    public MainPageTechUITpl pageTech { get; private set; }
    public MainPageChallengeUITpl pageChallenge { get; private set; }
    public MainPageSacrificeUITpl pageSacrifice { get; private set; }
    public MainPageBadgeUITpl pageBadge { get; private set; }

    /// <summary>
    /// Starts as Monsters and changes only inside the private SwitchPage.
    /// </summary>
    public MainPageType currentPageType { get; private set; } = MainPageType.Monsters;

    public RectTransform Effect_view => c_effect_view;

    public Animator total_output_anim;

    protected override void OnAwake()
    {
        base.OnAwake();
        Instance = this;
        InitFeederUI();
        // BindPages must run before BindTabToggles, because each toggle stores its page reference
        // when it is bound. A toggle bound first would hold null, and SwitchPage would ignore it.
        BindPages();
        BindTabToggles();
        BindSideMenuButtons();

        total_output_anim = c_text_total_output.GetComponent<Animator>();
    }
    
    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowScene(object param = null)
    {
        base.OnShowScene(param);
        // Because LogUserTrace skips ids it has already stored, this trace is sent only once while
        // its save key is kept.
        LogUtils.LogUserTrace(NewUserTrace.Enter_MainUIScene);

        StartBGM();

        UpdateNameView();
        UpdateLevelView();
        UpdateMoneyView();
        UpdateDiamondView();
        UpdateScoreView();
        UpdateTotalOutputView();
        RegisterEntityEvent();
        RegisterScheduler();
        RegisterRedDot();

        // 默认选中 怪物 Tab
        tabToggleMonsters.SetAsSelected();

        c_panel_subtop_right_menu.gameObject.SetActive(false);

        CheckShowDialog();

        // The test button is visible only when GameGlobal.devOpen is set.
        c_button_test.gameObject.SetActive(GameGlobal.devOpen);
    }

    public override void OnHideScene()
    {
        base.OnHideScene();
        UnregisterEntityEvent();
        UnregisterScheduler();
        UnregisterRedDot();
    }
    
    private void BindPages()
    {
        pageMonster = c_mainpage_monster.gameObject.AddComponent<MainPageMonsterUITpl>();
        pageTech = c_mainpage_tech.gameObject.AddComponent<MainPageTechUITpl>();
        pageChallenge = c_mainpage_challenge.gameObject.AddComponent<MainPageChallengeUITpl>();
        pageSacrifice = c_mainpage_sacrifice.gameObject.AddComponent<MainPageSacrificeUITpl>();
        pageBadge = c_mainpage_badge.gameObject.AddComponent<MainPageBadgeUITpl>();

        pageMap[MainPageType.Monsters] = pageMonster;
        pageMap[MainPageType.Tech] = pageTech;
        pageMap[MainPageType.Challenge] = pageChallenge;
        pageMap[MainPageType.Sacrifice] = pageSacrifice;
        pageMap[MainPageType.Badge] = pageBadge;
    }

    private void BindSideMenuButtons()
    {
        sideMenuButtonEntireChallenge = c_sidemenubuttonuitpl_entirechallenge.gameObject.AddComponent<SideMenuButtonUITpl>();
        sideMenuButtonDouble = c_sidemenubuttonuitpl_double.gameObject.AddComponent<SideMenuButtonUITpl>();
        sideMenuButtonMatch = c_sidemenubuttonuitpl_match.gameObject.AddComponent<SideMenuButtonUITpl>();
        sideMenuButtonParcel = c_sidemenubuttonuitpl_parcel.gameObject.AddComponent<SideMenuButtonUITpl>();
        sideMenuButtonShop = c_sidemenubuttonuitpl_shop.gameObject.AddComponent<SideMenuButtonUITpl>();
        sideMenuButtonMail = c_sidemenubuttonuitpl_mail.gameObject.AddComponent<SideMenuButtonUITpl>();

        sideMenuButtonEntireChallenge.SetClickAction(OnClickSideMenuButton);
        sideMenuButtonDouble.SetClickAction(OnClickSideMenuButton);
        sideMenuButtonMatch.SetClickAction(OnClickSideMenuButton);
        sideMenuButtonParcel.SetClickAction(OnClickSideMenuButton);
        sideMenuButtonShop.SetClickAction(OnClickSideMenuButton);
        sideMenuButtonMail.SetClickAction(OnClickSideMenuButton);
    }
    
    private void BindTabToggles()
    {
        tabToggleMonsters = c_maintab_monsters.gameObject.AddComponent<MainTabToggleUITpl>();
        tabToggleTech = c_maintab_tech.gameObject.AddComponent<MainTabToggleUITpl>();
        tabToggleChallenge = c_maintab_challenge.gameObject.AddComponent<MainTabToggleUITpl>();
        tabToggleSacrifice = c_maintab_sacrifice.gameObject.AddComponent<MainTabToggleUITpl>();
        tabToggleBadge = c_maintab_badge.gameObject.AddComponent<MainTabToggleUITpl>();

        tabToggleMonsters.SetTargetPage(pageMonster);
        tabToggleTech.SetTargetPage(pageTech);
        tabToggleChallenge.SetTargetPage(pageChallenge);
        tabToggleSacrifice.SetTargetPage(pageSacrifice);
        tabToggleBadge.SetTargetPage(pageBadge);

        tabToggleMap[MainPageType.Monsters] = tabToggleMonsters;
        tabToggleMap[MainPageType.Tech] = tabToggleTech;
        tabToggleMap[MainPageType.Challenge] = tabToggleChallenge;
        tabToggleMap[MainPageType.Sacrifice] = tabToggleSacrifice;
        tabToggleMap[MainPageType.Badge] = tabToggleBadge;

        // 设置选项组，添加选中时的处理函数
        foreach (var mapPair in tabToggleMap)
        {
            mapPair.Value.SetToggleGroup(c_panel_bottom_menu);
            mapPair.Value.SetToggleAction(OnClickTabToggle);
        }
    }

    private void StartBGM()
    {
        AudioManager.FromInstance().PlayMusic("main_bgm.mp3", true);
        // The music volume is set right after the looping track starts.
        AudioManager.FromInstance().MusicVolume = 0.9f;
    }

    public void InitFeederUI()
    {
        feederUI = c_ui_feeder.gameObject.AddComponentIfNeeded<FeederUITpl>();
        feederUI.SetVisible(true);
    }

    public void UpdateNameView()
    {
        string userName = UserUtils.GetName();
        // A null or empty name hides the name text instead of showing a blank label.
        if (!string.IsNullOrEmpty(userName))
        {
            c_text_user_name.gameObject.SetActive(true);
            c_text_user_name.text = userName;
        }
        else
        {
            c_text_user_name.gameObject.SetActive(false);
        }
    }

    public void UpdateLevelView()
    {

        var level = UserUtils.GetCurrentLevel();
        if (level == null)
        {
            // With no current level, the level text keeps its previous value.
            return;
        }

        // For example, big_level 2 and small_level 5 show the localized "PPX_HEAVEN_2" text
        // followed by "5".
        c_text_user_level.text = Lang.Get("PPX_HEAVEN_" + level.big_level) + level.small_level;
    }

    public void UpdateScoreView()
    {
        // The score is floored before the int cast, so 1234.9 shows as "1234".
        int score_value = (int)Math.Floor(UserUtils.GetScore());
        c_text_user_combat_eff.text = score_value.ToString();
    }

    public void UpdateMoneyView()
    {
        c_text_coin_num.text = userEntity.money.value.ToLocalizedString();
    }

    public void UpdateDiamondView()
    {
        c_text_diamond_num.text = userEntity.diamond.value.ToString();
    }

    public void UpdateTotalOutputView()
    {
        // The speed is multiplied by 3600 to get an hourly figure. A speed of 2.5 gives 9000,
        // which is formatted by ToLocalizedString and followed by "/" and the localized HOUR text.
        c_text_total_output.text = (UserUtils.GetTotalOutputSpeed()*3600d).ToLocalizedString() + '/' + Lang.Get("HOUR");
    }

    /// <summary>
    /// 切换页面
    /// </summary>
    private void SwitchPage(UITemplate targetPage)
    {
        if (targetPage == null)
        {
            return;
        }

        foreach (var mapPair in pageMap)
        {
            // Every page except the target is hidden. A target not found in pageMap hides all
            // pages and leaves currentPageType unchanged.
            bool show = mapPair.Value == targetPage;
            mapPair.Value.SetVisible(show);
            if (show)
            {
                currentPageType = mapPair.Key;
            }
        }

        // The top bar shows for the Monsters and Tech pages, while the sub-top bar and the blue
        // gradient show only for Monsters.
        c_top_view.gameObject.SetActive(targetPage == pageMonster || targetPage == pageTech);

        c_subtop_view.gameObject.SetActive(targetPage == pageMonster);

        c_image_blue_gradient.enabled = targetPage == pageMonster;
    }

    public void SwitchPage(MainPageType pageType)
    {
        // A request for the page already shown is ignored. Otherwise only the toggle is selected,
        // and the page changes when that selection reaches OnClickTabToggle.
        if(currentPageType == pageType)
        {
            return;
        }
        tabToggleMap[pageType].SetAsSelected();
    }

    private void RegisterEntityEvent()
    {
        // Each attachment here is matched in UnregisterEntityEvent, so repeated show and hide
        // cycles do not stack duplicate listeners.
        ClientEventManager.FromInstance().Attach("SACRIFICE_COMPLETE", OnSacrificeComplete);
        userEntity.AddMoneyListener(this);
        userEntity.AddDiamondListener(this);
        userEntity.AddLevelInfoListener(this);
        userEntity.AddScoreListener(this);
        userEntity.AddTotalOutputSpeedListener(this);
    }

    private void UnregisterEntityEvent()
    {
        ClientEventManager.FromInstance().Detach("SACRIFICE_COMPLETE", OnSacrificeComplete);
        userEntity.RemoveMoneyListener(this);
        userEntity.RemoveDiamondListener(this);
        userEntity.RemoveLevelInfoListener(this);
        userEntity.RemoveScoreListener(this);
        userEntity.RemoveTotalOutputSpeedListener(this);
    }

    private void RegisterScheduler()
    {
        // Posts an online ping every ONLINE_TIME_INTERVAL, first after one interval. The key
        // string must match the one in UnregisterScheduler exactly, or the timer keeps running
        // after the scene is hidden.
        Scheduler.FromInstance().CreateScheduler("SCHEDUER_KEY_LOG_ONLINE_INFO", LogUtils.LogOnlineInfo, GameConst.ONLINE_TIME_INTERVAL, repeat: 0, delay: GameConst.ONLINE_TIME_INTERVAL);
    }

    /// <summary>
    /// 反注册定时器
    /// </summary>
    private void UnregisterScheduler()
    {
        Scheduler.FromInstance().Unregister("SCHEDUER_KEY_LOG_ONLINE_INFO");
    }

    /// <summary>
    /// 注册红点通知
    /// </summary>
    private void RegisterRedDot()
    {
        RedDotCheckManager.FromInstance().Register(RedCheckType.Tech, tabToggleTech);
        RedDotCheckManager.FromInstance().Register(RedCheckType.Challenge, tabToggleChallenge);
        RedDotCheckManager.FromInstance().Register(RedCheckType.Sacrifice, tabToggleSacrifice);
        // The Monsters tab is not registered here, so it gets no red-dot check from this manager.
        RedDotCheckManager.FromInstance().Register(RedCheckType.Badge, tabToggleBadge, false);
    }

    private void UnregisterRedDot()
    {
        RedDotCheckManager.FromInstance().UnRegister(RedCheckType.Tech);
        RedDotCheckManager.FromInstance().UnRegister(RedCheckType.Challenge);
        RedDotCheckManager.FromInstance().UnRegister(RedCheckType.Sacrifice);
        RedDotCheckManager.FromInstance().UnRegister(RedCheckType.Badge);
    }

    private void CheckShowDialog()
    {
        // Offline rewards are checked before the newbie guide starts.
        UserUtils.CheckOfflineReward();
        GuideManager.FromInstance().StartNewbieGuideIfNeeded();
    }

    protected override void _OnClickButton_user_portrait()
    {
        base._OnClickButton_user_portrait();
        PopUpManager.FromInstance().AddPopUp(UserCreateUIDialog.Instance, showBackImage: true, closeWhenClickBack: true);
    }

    protected override void _OnClickButton_settings()
    {
        base._OnClickButton_settings();
        PopUpManager.FromInstance().AddPopUp(SettingUIDialog.Instance, showBackImage: true, closeWhenClickBack: true);
    }

    private void OnClickTabToggle(UITemplate targetPage, bool state)
    {
        if (!state)
        {
            // Turning on one toggle in the group turns the previous one off, which also lands here
            // with false. Ignoring that call stops the scene from switching back to the page being
            // left.
            return;
        }

        SwitchPage(targetPage);
    }

    private void OnClickSideMenuButton(SideMenuButtonUITpl sideMenuButton)
    {
        if (sideMenuButton == sideMenuButtonEntireChallenge)
        {
            // The entire-challenge dialog opens as a popup with a backdrop that closes it when
            // tapped.
            PopUpManager.FromInstance().AddPopUp(EntireChallengeUIDialog.Instance, showBackImage: true, closeWhenClickBack: true);
            return;
        }

        if (sideMenuButton == sideMenuButtonDouble)
        {
            return;
        }

        if (sideMenuButton == sideMenuButtonMatch)
        {
            return;
        }

        if (sideMenuButton == sideMenuButtonParcel)
        {
            return;
        }

        if (sideMenuButton == sideMenuButtonShop)
        {
            return;
        }
    }

    private void OnSacrificeComplete(object data)
    {
        // After a sacrifice completes, every open popup is closed.
        PopUpManager.FromInstance().RemoveAllPopUp();
    }

    #region IMoneyListener
    public void OnMoney(GameEntity entity, BigNumber value)
    {
        // Each listener ignores the value it receives and redraws from the user entity through the
        // matching Update method.
        UpdateMoneyView();
    }
    #endregion

    #region IDiamondListener
    public void OnDiamond(GameEntity entity, int value)
    {
        UpdateDiamondView();
    }
    #endregion

    #region ILevelInfoListener
    public void OnLevelInfo(GameEntity entity, UserRankLevelConfig currentLevel, UserRankLevelConfig nextLevel)
    {
        UpdateLevelView();
    }
    #endregion

    #region IScoreListener
    public void OnScore(GameEntity entity, double value)
    {
        UpdateScoreView();
    }
    #endregion

    #region ITotalOutputSpeedListener
    public void OnTotalOutputSpeed(GameEntity entity, BigNumber value)
    {
        UpdateTotalOutputView();
    }
    #endregion

    protected override void _OnClickButton_test()
    {
        base._OnClickButton_test();
        PopUpManager.FromInstance().AddPopUp(TestUIDialog.Instance, showBackImage: true, closeWhenClickBack: true);
    }

    protected override void _OnClickButton_score_info()
    {
        base._OnClickButton_score_info();
        PopUpManager.FromInstance().AddPopUp(ScoreInfoUIDialog.Instance, showBackImage: true, closeWhenClickBack: true);
    }

    private void CheckMoneyFly()
    {
        // The gather sound and particle play only when no dialogue dialog is showing, the newbie
        // guide is not fully complete and monster 2 is still locked.
        if (DialogueUIDialog.Instance.IsShow())
        {
            return;
        }
        if (GuideManager.FromInstance().IsAllNewbieGuideStepsCompleted())
        {
            return;
        }
        if (MonsterUtils.IsUnlocked(MonsterUtils.GetMonster(2)))
        {
            return;
        }

        AudioManager.FromInstance().PlaySound("gather.mp3");

        ParticleEffectManager.FromInstance().PlayEffect(ParticleEffectName.shuzhifeiru_Effect_2, c_effect_view);
    }
}
