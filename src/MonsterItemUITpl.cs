/*
 * Drives one row of a folding scroll list for a single monster: portrait, name, weight, progress
 * toward the next weight target, output countdown and value, and feed or unlock buttons.
 * SetMonsterId and InitializeScrollItem must run before the row is shown, because OnShow stops on
 * a non-positive id and the height update reads the owning scroll rect. The first valid show
 * builds the 2D field texture and every view part, and later shows only refresh. Each valid show
 * registers the row as a listener on the monster, user and feeder entities, and OnHide removes it
 * again. Callbacks then redraw only the parts tied to the changed value, while fold state and
 * visibility decide whether the monster's field keeps rendering.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
using System;

/// <summary>
/// Each listener interface matches one entity value the row mirrors, and each one is routed to the
/// Update methods for that value.
/// </summary>
public class MonsterItemUITpl : UIBinderGenerator.MonsterItemUITplGen, IFoldingScrollItem, IWeightListener, IFeedCostListener, IOutputListener, IOutputProceedListener, IMoneyListener, IFeederListener
{
    /// <summary>
    /// Starts at -1, so show and hide do nothing until SetMonsterId supplies a positive id.
    /// </summary>
    public int MonsterId { get; private set; } = -1;

    /// <summary>
    /// Not stored: every read looks the entity up again through MonsterUtils.GetMonster with the
    /// current id.
    /// </summary>
    public GameEntity Monster { get => MonsterUtils.GetMonster(MonsterId); }

    /// <summary>
    /// Unlocked needs an existing monster with a weight component whose value is above zero, so a
    /// weight of 0 reads as locked.
    /// </summary>
    public bool IsUnlocked { get => Monster != null && Monster.hasWeight && Monster.weight.value > 0; }

    /// <summary>
    /// Assigned only at the end of InitView, and the unlock-dependent updates compare the current
    /// state against it.
    /// </summary>
    private bool _isAlreadyUnlocked;

    /// <summary>
    /// Scroll rect that placed this row, set in InitializeScrollItem; it supplies the folded and
    /// expanded heights.
    /// </summary>
    private FoldingScrollRect _owner;

    private LayoutElement _layoutElement;

    /// <summary>
    /// Set when the output interval is 0.2 or less; the output text then shows a per-second rate
    /// instead of a per-cycle value.
    /// </summary>
    private bool _outputBursting = false;

    /// <summary>
    /// True only while InitView runs, so the unlock-dependent updates take their full path once
    /// whatever the stored state is.
    /// </summary>
    private bool _viewInitializing = false;

    private bool _viewInitialized = false;

    /// <summary>
    /// Set by a feed click and cleared on show and by the next weight check, so the ready sound
    /// answers only weight changes that follow a feed.
    /// </summary>
    private bool _can_play_challenge_ready = false;

    private Camera _camera;

    private MonsterSpine _monsterSpine;

    /// <summary>
    /// Animator on the weight text, restarted after each feed.
    /// </summary>
    private Animator _animator;

    public LayoutElement layoutElement { get => _layoutElement; }

    public bool isFolded { get; private set; }

    public bool visible { get; private set; }

    /// <summary>
    /// Locked rows cannot expand; Expand returns unchanged for them.
    /// </summary>
    public bool isExpandable { get => IsUnlocked; }

    protected override void OnAwake()
    {
        base.OnAwake();

        _layoutElement = GetComponent<LayoutElement>();

        // Hands this row's game object to the shared pool as its template prefab.
        MonsterItemPool.Instance.SetTemplatePrefab(gameObject);

        _animator = c_text_monster_weight.GetComponent<Animator>();
    }

    protected override void OnShow()
    {
        base.OnShow();

        _camera = rectTransform.GetUICamera();

        // Without a positive id no monster can be looked up, so neither views nor listeners are
        // touched.
        if (MonsterId <= 0)
        {
            Debug.Log("[MainMonsterGridUITpl] MonsterId needs setting before showing this interface.");
            return;
        }

        // The first show builds everything; later shows take the lighter refresh path.
        if (!_viewInitialized)
        {
            InitView();
        }
        else
        {
            UpdateViews();
        }

        RegisterEntityEvent();

        // Cleared so that a feed from an earlier showing cannot trigger the ready sound.
        _can_play_challenge_ready = false;
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Same guard as OnShow, so listeners are removed only when a show could have added them.
        if (MonsterId <= 0) return;
        UnregisterEntityEvent();
    }

    /// <summary>
    /// Order matters here: UpdatePreferredHeight needs _owner, and UpdateOutputProgressViewType
    /// must set _outputBursting before UpdateOutputValueView reads it.
    /// </summary>
    private void InitView()
    {
        _viewInitializing = true;

        InitField2DView();

        UpdatePreferredHeight();

        UpdateViewForUnlockState();
        UpdateBaseInfoView();
        UpdateWeightView();
        UpdateWeightProgress();
        UpdateOutputProgressViewType();
        UpdateOutputValueView();
        UpdateFeedInfo();
        SetAdUnlockButtonShow(false);

        // Recorded after the updates have all run with _viewInitializing set; later
        // unlock-dependent updates compare against this value.
        _isAlreadyUnlocked = IsUnlocked;

        _viewInitialized = true;
        _viewInitializing = false;
    }

    /// <summary>
    /// Refresh for later shows: the field texture and output bar type are not rebuilt, and the
    /// ad-unlock button keeps its current state.
    /// </summary>
    private void UpdateViews()
    {
        UpdateViewForUnlockState();
        UpdateBaseInfoView();
        UpdateWeightView();
        UpdateWeightProgress();
        UpdateOutputValueView();
        UpdateFeedInfo();
    }

    private void InitFieldView()
    {
        MonsterFieldManager.Instance.CreateMonsterField(MonsterId);

        var field = MonsterFieldManager.Instance.GetMonsterField(MonsterId);

        c_rawimage_field_monster.texture = field?.GetCameraTargetTexture();

        field?.SetRenderingEnabled(visible && !isFolded);
    }

    /// <summary>
    /// If the manager returns no field, the raw image texture is set to null and rendering is left
    /// alone.
    /// </summary>
    private void InitField2DView()
    {
        MonsterField2DManager.Instance.CreateMonsterField(MonsterId);

        var field = MonsterField2DManager.Instance.GetMonsterField(MonsterId);

        c_rawimage_field_monster_2d.texture = field?.GetCameraTargetTexture();
        //设置渲染区域是否激活
        field?.SetRenderingEnabled(visible && !isFolded);
    }

    /// <summary>
    /// Folded rows take the owner's folded height and others the expanded height, so _owner must be
    /// set whenever a LayoutElement exists.
    /// </summary>
    private void UpdatePreferredHeight()
    {
        if (_layoutElement)
        {
            _layoutElement.preferredHeight = isFolded ? _owner.itemHeightFolded : _owner.itemHeightExpanded;
        }
    }

    private void UpdateViewForUnlockState()
    {
        bool unlocked = IsUnlocked;

        // Outside InitView, skips all work while the unlock state equals the one recorded at init.
        if (!_viewInitializing && unlocked == _isAlreadyUnlocked) return;

        c_panel_unlocked.gameObject.SetActiveIfNeeded(unlocked);
        c_panel_locked.gameObject.SetActiveIfNeeded(!unlocked);
    }

    /// <summary>
    /// Locked rows get the locked portrait, the lock mark and a placeholder name; unlocked rows get
    /// the unlocked portrait and the real name.
    /// </summary>
    private void UpdateBaseInfoView()
    {
        bool unlocked = IsUnlocked;

        if (!_viewInitializing && unlocked == _isAlreadyUnlocked) return;

        if (unlocked)
        {
            c_image_monster_portrait_unlocked.sprite = MonsterPortraitManager.Instance.GetCirclePortrait(MonsterId, true);
            c_image_monster_locked_mark.enabled = false;
            c_text_monster_name.text = Monster.GetName();
        }
        else
        {
            c_image_monster_portrait_locked.sprite = MonsterPortraitManager.Instance.GetCirclePortrait(MonsterId, false);
            c_image_monster_locked_mark.enabled = true;
            c_text_monster_name.text = "? ? ?";
        }
    }

    private void UpdateWeightView()
    {
        if (!IsUnlocked) return;

        // The localized unit is appended with no space, so weight 250 shows as 250 followed by the
        // unit text.
        c_text_monster_weight.text = string.Format("{0}{1}", Monster.weight.value, Lang.Get("WEIGHT_UNIT"));
    }

    /// <summary>
    /// The bar runs from the higher of the current breakthrough weight and the finished challenge
    /// weight to the lower of the next challenge and next breakthrough weights. Example:
    /// breakthrough 100 and finished challenge 150 give a start of 150; next challenge 300 and next
    /// breakthrough 250 give an end of 250. Weight 200 then fills 0.5, and weight 260 gives 1.1,
    /// shown as a full bar.
    /// </summary>
    private void UpdateWeightProgress()
    {
        ChallengeUtils.GetMonsterFinishedAndNextChallenge(MonsterId, out var currentChallenge, out var nextChallenge);

        int breakthrough = Monster.GetBreakthroughLevel();
        BreakthroughConfig currentBreakthroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(MonsterId, breakthrough);
        BreakthroughConfig nextBreakthroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(MonsterId, breakthrough + 1);

        int challengeCurrentWeight = 0;
        if (currentBreakthroughConfig != null) challengeCurrentWeight = currentBreakthroughConfig.weight;
        if (currentChallenge != null && currentChallenge.weight > challengeCurrentWeight) challengeCurrentWeight = currentChallenge.weight;

        int challengeNextWeight = 0;
        if (nextChallenge != null) challengeNextWeight = nextChallenge.weight;
        // A next breakthrough replaces the next challenge when there is no next challenge or when
        // its weight is lower.
        if (nextBreakthroughConfig != null && (nextChallenge == null || nextBreakthroughConfig.weight < challengeNextWeight)) challengeNextWeight = nextBreakthroughConfig.weight;

        float intervalLength = challengeNextWeight - challengeCurrentWeight;

        // An empty or inverted interval becomes 0.001 so the division stays finite; any weight
        // above the start then counts as complete.
        if (intervalLength <= 0)
            intervalLength = 0.001f;

        float proceeding = ((float)Monster.GetWeight() - challengeCurrentWeight) / intervalLength;
        c_image_progress_fill_weight.fillAmount = Mathf.Clamp01(proceeding);

        // At or past the target, the progress button and effect appear and the challenge page
        // preselects this monster.
        c_button_progress_weight.gameObject.SetActiveIfNeeded(proceeding >= 1f);
        c_node_progress_effect.gameObject.SetActiveIfNeeded(proceeding >= 1f);

        if (proceeding >= 1f)
            MainUIScene.Instance.pageChallenge.SetSelectedMonster(Monster);
    }

    /// <summary>
    /// Picks the bar type by output interval: above 0.2 keeps the static fill bar, and 0.2 or less
    /// switches to the animated bar and sets _outputBursting.
    /// </summary>
    private void UpdateOutputProgressViewType()
    {
        if (!IsUnlocked)
            return;

        var outputTime = Monster.output.time;

        // The countdown text is shown only when the interval is longer than 1.
        c_text_output_countdown.gameObject.SetActive(outputTime > 1);

        if (outputTime > 0.2)
        {
            _outputBursting = false;

            c_image_progress_fill_output.gameObject.SetActive(true);
            c_image_progress_fill_output_anim.gameObject.SetActive(false);
        }
        else
        {
            _outputBursting = true;

            c_image_progress_fill_output.gameObject.SetActive(false);
            c_image_progress_fill_output_anim.gameObject.SetActive(true);
        }
    }

    private void UpdateOutputProgressBarFill()
    {
        if (Monster == null)
            return;

        // Remaining time is rounded up, so 2.1 seconds left shows 00:00:03. At zero or below, the
        // text keeps its last value.
        int remainingSeconds = (int)Math.Ceiling(Monster.output.time - Monster.outputProceed.proceededTime);

        if (remainingSeconds > 0)
        {
            TimeSpan ts = new TimeSpan(0, 0, remainingSeconds);
            c_text_output_countdown.text = ts.ToString(@"hh\:mm\:ss");
        }

        // Fill is proceeded time divided by the interval, so 3 of 12 seconds fills 0.25.
        var proceeding = Monster.outputProceed.proceededTime / Monster.output.time;

        c_image_progress_fill_output.fillAmount = Convert.ToSingle(proceeding);
    }

    private void UpdateOutputValueView()
    {
        if (!IsUnlocked)
            return;

        // Short-interval monsters show a per-second rate, and the others show the value of one
        // output cycle.
        if (_outputBursting)
        {
            c_text_output_speed.text = Monster.output.valuePerSecond.ToLocalizedString() + "/" + Lang.Get("SECOND");
        }
        else
        {
            c_text_output_speed.text = Monster.output.value.ToLocalizedString();
        }
    }

    /// <summary>
    /// Both the feed and unlock buttons show the same cost. Both become non-interactive, with their
    /// disabled overlay on, whenever money is below that cost.
    /// </summary>
    private void UpdateFeedInfo()
    {
        if (Monster == null) return;
        if (!Monster.hasFeedCost) return;

        var feedCost = Monster.feedCost;

        c_text_btn_feed_times.text = Lang.Get("FEED") + feedCost.times + Lang.Get("TIMES");
        c_text_btn_feed_price.text = feedCost.cost.ToLocalizedString();

        c_text_btn_unlock_price.text = feedCost.cost.ToLocalizedString();

        var enough = UserUtils.GetMoney() >= feedCost.cost;

        c_button_unlock.interactable = enough;
        c_image_btn_unlock_disabled.enabled = !enough;

        c_button_feed.interactable = enough;
        c_image_btn_feed_disabled.enabled = !enough;

        if(!this.IsUnlocked && enough)//解锁花费足够,隐藏替代按钮
        {
            c_button_ad_unlock.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// InitView calls this with false, so the ad-unlock button starts hidden.
    /// </summary>
    public void SetAdUnlockButtonShow(bool show)
    {
        c_button_ad_unlock.gameObject.SetActive(show);
    }

    /// <summary>
    /// The row does not flip its own state here; it asks the main monster page to expand or fold
    /// all rows, passing itself.
    /// </summary>
    public void ChangeFoldExpandState()
    {
         if (isFolded)
        {
            MainPageMonsterUITpl.Instance.ExpandAllMonsterItems(this);
        }
        else
        {
            MainPageMonsterUITpl.Instance.FoldAllMonsterItems(this);
        }
    }

    /// <summary>
    /// Rendering is turned on from the fold state alone, whatever the row's visibility.
    /// </summary>
    public void Expand()
    {
        if (!isExpandable) return;
        isFolded = false;

        MonsterField2DManager.Instance.GetMonsterField(MonsterId)?.SetRenderingEnabled(!isFolded);
    }

    public void Fold()
    {
        isFolded = true;

        MonsterField2DManager.Instance.GetMonsterField(MonsterId)?.SetRenderingEnabled(!isFolded);
    }

    /// <summary>
    /// Requires an existing monster, which OnShow's id check comes before. Each add has a matching
    /// remove in UnregisterEntityEvent.
    /// </summary>
    private void RegisterEntityEvent()
    {
        Monster.AddWeightListener(this);
        Monster.AddFeedCostListener(this);
        Monster.AddOutputListener(this);
        Monster.AddOutputProceedListener(this);

        UserUtils.userEntity.AddMoneyListener(this);
        FeederUtils.feederEntity.AddFeederListener(this);
    }

    private void UnregisterEntityEvent()
    {
        Monster.RemoveWeightListener(this);
        Monster.RemoveFeedCostListener(this);
        Monster.RemoveOutputListener(this);
        Monster.RemoveOutputProceedListener(this);

        UserUtils.userEntity.RemoveMoneyListener(this);
        FeederUtils.feederEntity.RemoveFeederListener(this);
    }

    /// <summary>
    /// Preselects this monster on the challenge page before switching to that page.
    /// </summary>
    protected override void _OnClickButton_progress_weight()
    {
        base._OnClickButton_progress_weight();

        MainUIScene.Instance.pageChallenge.SetSelectedMonster(Monster);
        MainUIScene.Instance.SwitchPage(MainPageType.Challenge);

    }

    protected override void _OnClickButton_unlock()
    {
        //播放解锁音效
        AudioManager.Instance.PlaySound("unlockMonster.mp3", false);

        // The unlock is attempted only after the first effect finishes; if MonsterUtils.Unlock
        // fails, nothing more happens.
        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shenshoujiesuo_Effect, c_effect_unlock_panel, () =>
        {
            if (MonsterUtils.Unlock(MonsterId))
            {
                // Expands the row both in the owning scroll rect and locally, so the field starts
                // rendering before the next effect plays.
                _owner?.ExpandItem(this);
                Expand();

                RectTransform bone_slot = MonsterField2DManager.Instance.GetMonsterField(MonsterId).c_mount_monster_spine;

                var monster_spine = MonsterField2DManager.Instance.GetMonsterField(MonsterId).monsterSpine;
                // The spine stays hidden while the second effect plays on the field's spine mount.
                monster_spine.gameObject.SetActive(false);

                ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.jiesuo_Effect_2, bone_slot, () =>
                {
                    // The effect enum value is UNLOCK_TEXT_EFFECT_NUM_PRE plus the monster id; the
                    // spine reappears once this effect starts.
                    ParticleEffectManager.Instance.PlayEffect((ParticleEffectName)(GameConst.UNLOCK_TEXT_EFFECT_NUM_PRE + MonsterId), c_effect_unlock_desc, null);
                    monster_spine.gameObject.SetActive(true);
                });
            }
        });
    }

    /// <summary>
    /// Effects and sound play before MonsterUtils.Feed; the flag set afterwards enables the
    /// ready-sound check on a later weight callback.
    /// </summary>
    protected override void _OnClickButton_feed()
    {
        AudioManager.Instance.PlaySound("upgradeMonster.mp3", false);

        PlayUpgradeEffect();

        MonsterUtils.Feed(MonsterId);
        _can_play_challenge_ready = true;
    }

    /// <summary>
    /// Plays three effects: one on the field spine's effect mount, one on the weight progress panel
    /// and one on the feed button.
    /// </summary>
    private void PlayUpgradeEffect()
    {
        var effectMountTransform = MonsterField2DManager.Instance.GetMonsterField(MonsterId).monsterSpine.mountEffects;

        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shenshoushengji_Effect, effectMountTransform, null);

        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shenshoushengji_Effect_2, c_panel_progress_weight.transform, null);

        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shengjidianji_Effect, c_button_feed.transform, null);

        //体重界限提升动画表现
        _animator.Play("shengji_wenzi", 0, 0);
    }

    /// <summary>
    /// Locked rows ignore the fold button, with no sound and no state change.
    /// </summary>
    protected override void _OnClickButton_fold_expand()
    {
        if (IsUnlocked)
        {
            AudioManager.Instance.PlaySound("switchMonster.mp3", false);

            ChangeFoldExpandState();
        }
    }

    #region Entitas implements

    /// <summary>
    /// A weight change can also unlock the monster, so the unlock and base-info views refresh along
    /// with the weight text and bar before the guide and ready checks.
    /// </summary>
    public void OnWeight(GameEntity entity, int value)
    {
        UpdateViewForUnlockState();
        UpdateBaseInfoView();
        UpdateWeightView();
        UpdateWeightProgress();

        CheckBreakthroughGuide(entity, value);
        CheckPlayChallengeReady(entity, value);
    }

    public void OnFeedCost(GameEntity entity, int times, BigNumber cost)
    {
        UpdateFeedInfo();
    }

    /// <summary>
    /// A new output interval can switch between the static and animated bar, so the bar type is
    /// chosen again before the value text reads it.
    /// </summary>
    public void OnOutput(GameEntity entity, BigNumber value, double time, BigNumber valuePerSecond)
    {
        UpdateOutputProgressViewType();
        UpdateOutputValueView();
    }

    /// <summary>
    /// Fires as output time advances and updates only the countdown and fill.
    /// </summary>
    public void OnOutputProceed(GameEntity entity, double proceededTime)
    {
        UpdateOutputProgressBarFill();
    }

    /// <summary>
    /// Money changes alter whether the feed and unlock costs can be paid.
    /// </summary>
    public void OnMoney(GameEntity entity, BigNumber value)
    {
        UpdateFeedInfo();
    }

    public void OnFeeder(GameEntity entity, FeederOption option)
    {
    }

    #endregion

    #region IFoldingScrollItem Implementations

    /// <summary>
    /// Explicit interface member that gives the scroll rect this component's own game object.
    /// </summary>
    GameObject IFoldingScrollItem.gameObject {
        get { return base.gameObject; }
    }

    /// <summary>
    /// Both the 3D and 2D fields render only while the row is visible and expanded.
    /// </summary>
    public void OnVisibleStateChanged(bool isVisible)
    {
        visible = isVisible;

        MonsterFieldManager.Instance.GetMonsterField(MonsterId)?.SetRenderingEnabled(visible && !isFolded);
        MonsterField2DManager.Instance.GetMonsterField(MonsterId)?.SetRenderingEnabled(visible && !isFolded);
    }
    #endregion

    #region Public

    public void SetMonsterId(int monsterId)
    {
        MonsterId = monsterId;
    }

    public void InitializeScrollItem(int index, bool folded, FoldingScrollRect owner)
    {
        // The name uses a 1-based index, so index 0 gives ItemMonster-1.
        gameObject.name = "ItemMonster-" + (index + 1);
        _owner = owner;
        isFolded = folded;
        UpdatePreferredHeight();
    }

    /// <summary>
    /// Starts the breakthrough guide for at most one monster: the weight must be 100 or more, no
    /// monster may already be stored, the guide must be unfinished, and the monster must be able to
    /// break through.
    /// </summary>
    public void CheckBreakthroughGuide(GameEntity monster, int newWeight)
    {
        if (newWeight < 100)
            return;
        if (GameGlobal.breakthroughGuideMonsterId > 0)
            return;
        if (GuideManager.Instance.IsGuideCompleted(GuideType.Breakthrough))
            return;
        if (!ChallengeUtils.IsMonsterAbleToBreakthrough(monster))
            return;
        // Storing the id in GameGlobal stops every other row from starting the guide.
        GameGlobal.breakthroughGuideMonsterId = monster.monster.id;
        GuideManager.Instance.StartBreakthroughGuideIfNeeded();
    }

    public void CheckPlayChallengeReady(GameEntity monster, int newWeight)
    {
        // The flag is cleared on first use, so only the first weight callback after a feed is
        // checked.
        if (!this._can_play_challenge_ready)
            return;
        //只检测投食后的消息
        this._can_play_challenge_ready = false;
        int newMonsterWeight = monster.GetWeight();
        int currentBreakthroughLevel = monster.GetBreakthroughLevel();
        var nextBreakThroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(MonsterId, currentBreakthroughLevel + 1);
        // Example: at breakthrough level 2 with level 3 needing 480, weight 500 plays the sound
        // and weight 470 does not.
        if (nextBreakThroughConfig != null && newMonsterWeight >= nextBreakThroughConfig.weight)
        {
            //音效
            AudioManager.Instance.PlaySound("ableToBreakThrough.mp3", false);
        }
    }

    #endregion
}
