/*
 * Shows the tech research page: the player's remaining techs, the first ten of them as pooled item
 * rows, and an optional one-key unlock button. OnShow builds the list, subscribes to the user
 * entity's money and tech events, and starts a repeating scheduler; OnHide undoes both. Event
 * callbacks only raise dirty flags. OnRefreshView consumes those flags every REFRESH_INTERVAL
 * seconds, either rebuilding the whole list after a tech change or only re-checking button
 * affordability after a money change. The static Instance lets each TechItemUITpl fetch its icon
 * from this page's sprite atlas.
 */
using System.Collections.Generic;
using Belsaro;
using UIBinderGenerator;
using UnityEngine;

public class MainPageTechUITpl :
    MainPageTechUITplGen,
    IMoneyListener,
    ITechListener
{

    /// <summary>
    /// Registered in OnShow and removed in OnHide, so both calls must use this same key.
    /// </summary>
    private const string SCHEDULER_KEY_REFRESH_VIEW = "MainPageTechUITpl_RefreshView";
    /// <summary>
    /// Seconds between OnRefreshView ticks, so a burst of money or tech events costs at most one
    /// rebuild per tick.
    /// </summary>
    private const float REFRESH_INTERVAL = 0.2f;

    private float _refreshTime;
    /// <summary>
    /// Dirty flags raised by OnMoney and OnTech and cleared by OnRefreshView; they are only read on
    /// the scheduler tick, never acted on directly.
    /// </summary>
    private bool _needsRefreshList = false;
    private bool _needsRefreshUnlockButtons = false;
    
    /// <summary>
    /// Assigned in OnAwake and cleared in OnDestroy; TechItemUITpl.UpdateView dereferences it for
    /// icons, so it is null outside that window.
    /// </summary>
    public static MainPageTechUITpl Instance { get; private set; }

    #region Show System

    // 科技研究，只有第3次飞升后才
    private bool _showOneKey => SacrificeUtils.GetSacrificeTimes() >= GameConst.SHOW_FAST_TECH_HEAVEN_TIMES;

    #endregion

    protected override void OnAwake()
    {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    protected override void OnShow()
    {
        base.OnShow();
        //初始化方法
        UpdateTechList();
        // Listeners are registered after the first build, so the initial list does not depend on
        // any event.
        RegisterEntityEvent();
        // Repeats OnRefreshView every REFRESH_INTERVAL seconds with no initial delay until OnHide
        // removes it.
        SingletonBehaviour<Scheduler>.Instance.CreateScheduler(SCHEDULER_KEY_REFRESH_VIEW, OnRefreshView, 0f, 0, REFRESH_INTERVAL);
    }

    protected override void OnHide()
    {
        base.OnHide();
        UnregisterEntityEvent();
        SingletonBehaviour<Scheduler>.Instance.Remove(SCHEDULER_KEY_REFRESH_VIEW);
    }

    /// <summary>
    /// Every tech the player can still unlock, in config order; one-key unlock is passed this whole
    /// list, not just the rows on screen.
    /// </summary>
    private List<MoneyTechConfig> _data_list = new List<MoneyTechConfig>();

    private void UpdateTechList()
    {
        // GetRemainingTechList appends without clearing, so the list must be emptied first or
        // entries would repeat.
        _data_list.Clear();
        TechUtils.GetRemainingTechList(ref _data_list);
        // The "over" label appears only when nothing is left to research.
        c_text_over_label.gameObject.SetActive(_data_list.Count <= 0);
        c_panel_operation.gameObject.SetActive(_showOneKey);
        InitShowList();
        InitScrollView();
    }

    /// <summary>
    /// Subset of _data_list that gets an item row, capped at ten entries.
    /// </summary>
    private List<MoneyTechConfig> _show_list = new List<MoneyTechConfig>();

    /// <summary>
    /// 寻找差10个就能够一键解锁的节点，且保证从前往后最多显示10个。
    /// 一如开始就判定的话，10秒时就会显示5，10个就全消失了
    /// </summary>
    private void InitShowList()
    {
        // Walks the remaining techs in order: affordable ones are always taken, unaffordable ones
        // only until the eleventh is met, and the walk stops once ten rows are chosen. Example: 3
        // affordable then 12 unaffordable gives 3 + 7 = 10 rows.
        int data_count = _data_list.Count;
        _show_list.Clear();
        int not_buy_count = 0;
        bool show_with_one_key = false;
        for (int i = 0; i < data_count; i++)
        {
            MoneyTechConfig cfg = _data_list[i];
            if (UserUtils.IsMoneyEnough(TechUtils.GetTechPrice(cfg)))
            {
                show_with_one_key = true;
                _show_list.Add(cfg);
            }
            else
            {
                not_buy_count++;
                // Reaching the eleventh unaffordable tech ends the walk before that tech is added.
                if (not_buy_count > 10)
                {
                    break;
                }

                _show_list.Add(cfg);
            }

            if (_show_list.Count >= 10)
            {
                break;
            }
        }

        // The one-key button swaps with its disabled image only when the feature is shown, enabled
        // if any affordable tech was met.
        if (_showOneKey)
        {
            if (!show_with_one_key || _show_list.Count == 0)
            {
                c_button_one_key_unlock.gameObject.SetActiveIfNeeded(false);
                c_image_one_key_unlock_disabled.gameObject.SetActiveIfNeeded(true);
            }
            else
            {
                c_button_one_key_unlock.gameObject.SetActiveIfNeeded(true);
                c_image_one_key_unlock_disabled.gameObject.SetActiveIfNeeded(false);
            }
        }
    }

    private readonly List<TechItemUITpl> _tech_list = new List<TechItemUITpl>();

    private void InitScrollView()
    {
        // Returns every previously spawned row to the pool before new rows are spawned for the
        // current _show_list.
        TechItemPool.Instance.Despawn(_tech_list);
        for (int i = 0; i < _show_list.Count; i++)
        {
            MoneyTechConfig cfg = _show_list[i];
            TechItemUITpl tpl = TechItemPool.Instance.Spawn(c_scrollview_tech.content);
            tpl.gameObject.name = string.Format("TechItemUITpl-{0}", i);
            // Moving each new row to the end keeps the scroll order equal to _show_list order,
            // even for pooled objects.
            tpl.transform.SetAsLastSibling();
            tpl.InitView(cfg);
            _tech_list.Add(tpl);
        }
    }

    private void UpdateTechButtonStates()
    {
        bool show_with_one_key = false;
        // Each row re-checks its own price against current money; any affordable row enables the
        // one-key button, using the same rule as InitShowList.
        foreach (TechItemUITpl tpl in _tech_list)
        {
            if (tpl.UpdateUnlockButtonState())
            {
                show_with_one_key = true;
            }
        }

        if (_showOneKey)
        {
            if (!show_with_one_key || _show_list.Count == 0)
            {
                c_button_one_key_unlock.gameObject.SetActiveIfNeeded(false);
                c_image_one_key_unlock_disabled.gameObject.SetActiveIfNeeded(true);
            }
            else
            {
                c_button_one_key_unlock.gameObject.SetActiveIfNeeded(true);
                c_image_one_key_unlock_disabled.gameObject.SetActiveIfNeeded(false);
            }
        }
    }

    //一键购买方法
    public void OneKeyUnlockTech()
    {
        // UnlockTechList pays for techs in list order and stops at the first one the player cannot
        // afford.
        TechUtils.UnlockTechList(_data_list);
    }

    public void SetNeedsRefreshList()
    {
        _needsRefreshList = true;
    }

    public void SetNeedsRefreshUnlockButtons()
    {
        _needsRefreshUnlockButtons = true;
    }

    /// <summary>
    /// Maps a buff type to an icon. 100 uses atlas sprite "img_tech_icon_100". Other types whose
    /// value mod 100 is 0 (for example 0, 200, 300) use "img_tech_icon_0". Anything else is treated
    /// as a monster id, so 305 gives the portrait of monster 5.
    /// </summary>
    public Sprite GetTechIcon(int buffType)
    {
        if (buffType == 100)
        {
            return c_spriteatlas_tech_icon.GetSprite("img_tech_icon_" + buffType);
        }

        int monsterId = buffType % 100;
        if (monsterId == 0)
        {
            return c_spriteatlas_tech_icon.GetSprite("img_tech_icon_0");
        }

        return MonsterPortraitManager.Instance.GetCirclePortrait(monsterId, true);
    }

    protected override void _OnClickButton_one_key_unlock()
	{
        base._OnClickButton_one_key_unlock();
        // The effect plays on the button before the unlock runs; the list itself refreshes later
        // through OnTech and the scheduler.
        ParticleEffectManager.Instance.PlayEffect(
            ParticleEffectName.qianghuadianji_Effect,
            c_button_one_key_unlock.transform
        );
        OneKeyUnlockTech();
	}
    
    #region 事件

    private void RegisterEntityEvent()
    {
        UserUtils.userEntity.AddMoneyListener(this);
        UserUtils.userEntity.AddTechListener(this);
    }

    private void UnregisterEntityEvent()
    {
        UserUtils.userEntity.RemoveMoneyListener(this);
        UserUtils.userEntity.RemoveTechListener(this);
    }

    private void OnRefreshView()
    {
        // Each flag is cleared before its work runs, so an event raised during that work is kept
        // for the next tick.
        if (_needsRefreshList)
        {
            _needsRefreshList = false;
            UpdateTechList();
        }

        if (_needsRefreshUnlockButtons)
        {
            _needsRefreshUnlockButtons = false;
            UpdateTechButtonStates();
        }
    }

    #endregion

    #region 响应实体更改的事件

    public void OnMoney(GameEntity entity, BigNumber value)
    {
        // A money change alters only affordability, so rows are not rebuilt.
        SetNeedsRefreshUnlockButtons();
    }

    public void OnTech(GameEntity entity, SortedSet<int> techIdList)
    {
        // A tech change alters which techs remain, so the full list is rebuilt on the next tick.
        SetNeedsRefreshList();
    }

    #endregion
}
