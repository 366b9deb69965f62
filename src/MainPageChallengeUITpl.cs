/*
 * Drives the breakthrough page: a row of monster selector toggles and a swipeable set of nebula
 * pages, both spawned from pools and kept in maps keyed by monster id. Choosing a monster through
 * either view sets selectedMonster, scrolls the selector row to it and refreshes the panel
 * describing its next breakthrough level. The start button plays sound and particle effects and
 * runs the breakthrough only when the monster-specific effect completes, with a guard against
 * starting twice. While shown, the page listens for breakthrough events and refreshes when the
 * selected monster changes level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DanielLochner.Assets.SimpleScrollSnap;
using Belsaro;
using System.Linq;
using UnityEngine.Events;

public class MainPageChallengeUITpl : UIBinderGenerator.MainPageChallengeUITplGen, IAnyBreakthroughListener {
    public static MainPageChallengeUITpl Instance { get; private set; }

    /// <summary>
    /// Selectors are built only on the first show; later shows rebuild just the nebula pages, whose
    /// set depends on which monsters are unlocked.
    /// </summary>
    bool _initialized = false;

    /// <summary>
    /// Holds a selector for every monster, while the nebula map below holds only unlocked monsters.
    /// </summary>
    readonly Dictionary<int, ChallengeMonsterSelectorUITpl> _mapMonsterSelector = new Dictionary<int, ChallengeMonsterSelectorUITpl>();
    readonly Dictionary<int, ChallengeNebulaItemUITpl> _mapMonsterNebula = new Dictionary<int, ChallengeNebulaItemUITpl>();
    SimpleScrollSnap scrollSnap;
    Transform _effect;

    /// <summary>
    /// Set by either view's selection and read by the content refresh and the breakthrough call; it
    /// defaults to monster 1.
    /// </summary>
    public GameEntity selectedMonster { get; private set; }

    #region Unity Functions

    protected override void OnAwake() {
        base.OnAwake();

        Instance = this;

        scrollSnap = c_scrollview_monster_nebula.GetComponent<SimpleScrollSnap>();
        _effect = c_panel_bottom.Find("Effect");
        _mask_breakthrough_anim = c_mask_breakthrouth.transform.GetComponent<Animator>();
        _text_breakthrough_buff_effect_anim = c_text_breakthrough_buff_effect.GetComponent<Animator>();
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    protected override void OnShow() {
        base.OnShow();

        c_text_break_tips.text = Lang.Get("BREAKTHROUGH_TIPS");

        if (!_initialized) {
            InitMonsterSelectors();
            InitMonsterNebulas();

            if (selectedMonster == null) {
                selectedMonster = MonsterUtils.GetMonster(1);
            }
            // If the remembered monster has no selector, this falls back to monster 1's toggle.
            if (selectedMonster != null && _mapMonsterSelector.ContainsKey(selectedMonster.monster.id)) {
                _mapMonsterSelector[selectedMonster.monster.id].SetSelected();
            }
            else if (_mapMonsterSelector.ContainsKey(1)) {
                _mapMonsterSelector[1].SetSelected();
            }
            _initialized = true;
        }
        else {
            InitMonsterNebulas();
            if (selectedMonster == null) {
                selectedMonster = MonsterUtils.GetMonster(1);
            }
            UpdateContent();
        }

        // Registered on every show and removed in OnHide, so a hidden page receives no
        // breakthrough callbacks.
        RegisterEntityEvent();
        CheckSelectorRedDot();

        // Clears the double-click guard so the start button works again after a show.
        _particle_showed = false;
    }

    protected override void OnHide() {
        base.OnHide();

        UnregisterEntityEvent();
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Only stores the entity; views are not refreshed until the next show or selection.
    /// </summary>
    public void SetSelectedMonster(GameEntity monsterEntity) {
        selectedMonster = monsterEntity;
    }

    public void SwitchToMonster(int monsterId) {
        if (_mapMonsterSelector.TryGetValue(monsterId, out ChallengeMonsterSelectorUITpl selectorView)) {
            // Locked monsters cannot be switched to, and ids without a selector are ignored.
            if (MonsterUtils.IsLocked(selectorView.monster))
                return;

            selectorView.SetSelected();
        }
    }

    #endregion

    #region Inner Functions

    /// <summary>
    /// 这里生成怪物选择器
    /// </summary>
    void InitMonsterSelectors() {
        // Returns existing views to the pool first, so a rebuild does not leave duplicates in the
        // content.
        ChallengeMonsterSelectorPool.Instance.Despawn(_mapMonsterSelector.Values.ToList(), null);

        MonsterUtils.ForeachMonster(monsterEntity => {
            var selectorView = ChallengeMonsterSelectorPool.Instance.Spawn(c_scrollview_monster_selector.content);
            selectorView.Initialize(monsterEntity, c_togglegroup_monster_selector, ShowContentForMonster);
            selectorView.SetVisible(true);
            _mapMonsterSelector[monsterEntity.monster.id] = selectorView;
        });
    }

    /// <summary>
    /// 这里生成星云页
    /// </summary>
    void InitMonsterNebulas() {
        ChallengeNebulaItemPool.Instance.Despawn(_mapMonsterNebula.Values.ToList(), null);

        // The page index counts only unlocked monsters, so it can differ from the id: if monster 2
        // is locked, monster 3 gets index 1.
        int idx = 0;
        MonsterUtils.ForeachMonster(monsterEntity => {
            // 未解锁怪物不会展示
            if (MonsterUtils.IsLocked(monsterEntity))
                return;

            var nebulaView = ChallengeNebulaItemPool.Instance.Spawn(c_scrollview_monster_nebula.content);
            nebulaView.Initialize(monsterEntity, idx);
            nebulaView.SetVisible(true);
            _mapMonsterNebula[monsterEntity.monster.id] = nebulaView;
            idx++;
        });
        StartCoroutine(InitScrollSnap());

    }

    IEnumerator InitScrollSnap() {
        // Waits one frame so the snap is set up after the pages spawned in the current frame.
        yield return null;

        if (selectedMonster != null) {
            // The selected monster must have a nebula page, meaning it must be unlocked, or this
            // lookup throws.
            var targetIdx = _mapMonsterNebula[selectedMonster.monster.id].index;
            scrollSnap.startingPanel = targetIdx;
        }
        scrollSnap.enabled = true;
        scrollSnap.Setup(true);
        // Old listeners are removed first because this coroutine runs on every rebuild.
        scrollSnap.onPanelSelected.RemoveAllListeners();
        scrollSnap.onPanelSelected.AddListener(OnMonsterNebulaPageSelected);
    }

    void ShowContentForMonster(GameEntity monsterEntity) {
        selectedMonster = monsterEntity;
        AutoScrollSelectorView(selectedMonster.monster.id);
        UpdateContent();
    }

    public void UpdateContent() {
        if (selectedMonster == null)
            return;

        int monsterId = selectedMonster.monster.id;
        string monsterName = MonsterUtils.GetName(selectedMonster);
        int level = MonsterUtils.GetBreakthroughLevel(selectedMonster);
        int weight = MonsterUtils.GetWeight(selectedMonster);
        // The panel describes the next level, so a monster at level 2 shows level 3 text through
        // the NUMBER_3 language key and level 3 configs.
        var nextLevel = level + 1;
        var config = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(monsterId, nextLevel);

        c_text_breakthrough_name.text = Lang.Get("BREAKTHROUGH_NAME", "{name}", monsterName, "{level}", Lang.Get($"NUMBER_{nextLevel}"));
        c_text_breakthrough_intro.text = Lang.Get("BREAKTHROUGH_INTRO", "{name}", monsterName, "{level}", Lang.Get($"NUMBER_{nextLevel}"));
        c_text_breakthrough_buff.text = BuffTypeUtils.GetFullDescription(config.buff_type, config.buff_value.ToString());

        // 当前挑战进度达到
        var challengeConfig = ChallengeConfigManager.Instance.GetConfigArrayByMonsterAndBreakthroughLevel(monsterId, nextLevel).LastOrDefault();
        if (challengeConfig != null) {
            // The button needs the weight to reach both the last challenge target for that level
            // and the breakthrough config's own weight; without a challenge config the button
            // states stay as before.
            bool metCondition = weight >= challengeConfig.weight && weight >= config.weight;
            c_button_start_breakthrough.gameObject.SetActiveIfNeeded(metCondition);
            c_image_start_breakthrough_disabled.gameObject.SetActiveIfNeeded(!metCondition);
        }
    }

    void AutoScrollSelectorView(int targetMonsterId) {
        var monsterItemWidth = 127f;
        var padding = 0;

        var itemViewLength = monsterItemWidth + padding;
        var margin = 10;
        var viewPosX = c_scrollview_monster_selector.content.anchoredPosition.x;
        // For example, at x = -254, minId = 2 + 2 = 4 and maxId = 7. Selecting 9 gives -254 -
        // 2*127 - 10 = -518, while selecting 2 gives 10, which the clamp turns into 0.
        var minId = (int)(viewPosX / -itemViewLength) + 2;
        var maxId = minId + 3;

        var targetPosX = 0f;
        if (targetMonsterId < minId) {
            targetPosX = viewPosX + (minId - targetMonsterId) * itemViewLength + margin;
        }
        else if (targetMonsterId > maxId) {
            targetPosX = viewPosX - (targetMonsterId - maxId) * itemViewLength - margin;
        }
        else
            return;
        // The scroll range is limited to between 0 and -640, which is five items plus 5.
        targetPosX = Mathf.Clamp(targetPosX, -(itemViewLength * 5 + 5), 0);

        c_scrollview_monster_selector.content.DOAnchorPosX(targetPosX, 0.2f);
    }

    void RegisterEntityEvent() {
        EventUtils.globalEventEntity.AddAnyBreakthroughListener(this);
    }

    void UnregisterEntityEvent() {
        EventUtils.globalEventEntity.RemoveAnyBreakthroughListener(this);
    }

    void CheckSelectorRedDot() {
        var abilityToChallengeList = ChallengeUtils.GetMonsterAbleToChallenge();
        foreach (var pair in _mapMonsterSelector) {
            // The list is indexed by id minus one, so monster 1 reads entry 0.
            pair.Value.SetRedDotShow(abilityToChallengeList[pair.Key - 1]);
        }
    }
    #endregion

    #region UI Actions

    void OnMonsterNebulaPageSelected() {
        var monsterNebulaItemView = scrollSnap.Panels[scrollSnap.TargetPanel].GetComponent<ChallengeNebulaItemUITpl>();
        if (monsterNebulaItemView) {
            ShowContentForMonster(monsterNebulaItemView.monster);
        }
    }

    public void DoBreakthrough() {
        var monsterId = selectedMonster.monster.id;

        // 进行突破
        ChallengeUtils.DoBreakthrough(monsterId);
    }
    /// <summary>
    /// True from the click until the effect's callback runs, blocking repeat clicks.
    /// </summary>
    bool _particle_showed;
    Animator _mask_breakthrough_anim;
    Animator _text_breakthrough_buff_effect_anim;

    protected override void _OnClickButton_start_breakthrough() {
        if (_particle_showed)
            return;

        _particle_showed = true;
        c_mask_breakthrouth.gameObject.SetActiveIfNeeded(false);
        c_button_start_breakthrough.gameObject.SetActiveIfNeeded(false);
        c_image_start_breakthrough_disabled.gameObject.SetActive(true);
        AudioManager.Instance.PlaySound("challenge.mp3");
        Belsaro.Singleton<ParticleEffectManager>.Instance.PlayEffect(ParticleEffectName.qianghuadianji_Effect, _effect);
        Belsaro.Singleton<ParticleEffectManager>.Instance.PlayEffect(ParticleEffectName.tupownzi_Effect, c_panel_bottom);
        // Copies the buff line into the animated label before its animation plays.
        c_text_breakthrough_buff_effect.text = c_text_breakthrough_buff.text;
        _text_breakthrough_buff_effect_anim.Play("juexing_shuzi_01");
        // The effect id is BREAK_THROUGH_START_NUM_PRE plus the monster id. The breakthrough
        // itself runs only when this effect completes, followed by the red dot refresh and the
        // mask animation.
        Belsaro.Singleton<ParticleEffectManager>.Instance.PlayEffect((ParticleEffectName)GameConst.BREAK_THROUGH_START_NUM_PRE + selectedMonster.monster.id, c_image_bg.transform, () => {
            DoBreakthrough();
            CheckSelectorRedDot();
            _particle_showed = false;
            c_mask_breakthrouth.gameObject.SetActiveIfNeeded(true);
            _mask_breakthrough_anim.Play("shenshoutupo_01");
            RedDotCheckManager.Instance.Check(RedCheckType.Challenge);
        });
    }
    #endregion

    #region Entity Callback
    public void OnAnyBreakthrough(GameEntity entity, int level) {
        // Events for other monsters are ignored; only the selected monster's panel and nebula page
        // are refreshed.
        if (entity == selectedMonster) {
            UpdateContent();
            _mapMonsterNebula[entity.monster.id].UpdateContent();
        }
    }

    #endregion
}
