/*
 * Side-list entry for picking a monster on the challenge screen. Initialize binds a monster, a
 * shared ToggleGroup and a selection callback, fills the name and portraits, and locks the entry
 * when the monster is not unlocked. Changing the toggle reports the monster through the callback,
 * and the red dot is driven through IRedDotListener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using UIBinderGenerator;

//挑战界面-侧边-挑战列表模板
public class ChallengeMonsterSelectorUITpl : ChallengeMonsterSelectorUITplGen, IRedDotListener
{
    private Action<GameEntity> _onSelected;
    
    public GameEntity monster { get; private set; }

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();
        
        ChallengeMonsterSelectorPool.Instance.SetTemplatePrefab(gameObject);
    }
    
    protected override void OnShow()
    {
        base.OnShow();

        UpdateState();
    }

    /// 当脚本被激活的时候被调用
    protected override void OnEnable() 
    {
        base.OnEnable();

        // This switches the frame's GameObject, while UpdateState switches its Image component, so
        // the frame is visible only when both are on.
        c_image_selected_frame.gameObject.SetActiveIfNeeded(true);
    }
    /// 当脚本被禁用的时候被调用
    protected override void OnDisable()
    {
        base.OnDisable();

        c_image_selected_frame.gameObject.SetActiveIfNeeded(false);
    }

    public void Initialize(GameEntity monsterEntity, ToggleGroup toggleGroup, Action<GameEntity> onSelected)
    {
        monster = monsterEntity;
        _onSelected = onSelected;
        c_toggle_selector.group = toggleGroup;

        // The group and callback are set even for a null monster; the rest of the view is then
        // left as it was.
        if (monster == null)
            return;

        c_text_monster_name.text = MonsterUtils.GetName(monster);

        c_image_portrait_unlocked.sprite = Singleton<MonsterPortraitManager>.Instance.GetRectPortrait(monster.monster.id, true);
        c_image_portrait_locked.sprite = Singleton<MonsterPortraitManager>.Instance.GetRectPortrait(monster.monster.id, false);

        UpdateState();
    }

    private void UpdateState()
    {
        // A locked monster shows the locked portrait and gets a disabled, non-interactable toggle,
        // which SetSelected then ignores.
        bool unlock = MonsterUtils.IsUnlocked(monster);

        c_image_selected_frame.enabled = unlock;
        c_image_portrait_locked.enabled = !unlock;
        c_image_portrait_unlocked.enabled = unlock;
        c_toggle_selector.enabled = unlock;
        c_toggle_selector.interactable = unlock;
    }

    public void SetOnSelectedCallback(Action<GameEntity> onSelected)
    {
        _onSelected = onSelected;
    }

    public void SetSelected()
    {
        if (!c_toggle_selector.interactable)
            return;

        c_toggle_selector.isOn = true;
    }

    protected override void _OnClickToggle_selector(bool state)
    {
        base._OnClickToggle_selector(state);
        
        c_image_portrait_unlocked_decorator.enabled = state;
        
        // Invoked on every toggle change, on or off, and only the monster is passed, not the
        // state.
        _onSelected?.Invoke(monster);
    }
    
    //刷新红点状态
    public void SetRedDotShow(bool show)
    {
        c_image_red_dot.enabled = show;
    }
}
