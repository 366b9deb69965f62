/*
 * Builds and controls the main page's scrolling list of monster items. Items are drawn from a
 * shared pool and kept in _listMonsters, so the expand and fold calls can reach each item as well
 * as the scroll view. Each show recomputes the expanded item height from the canvas and builds the
 * list only on the first show. While the sacrifice guide is unfinished, each show also starts a
 * scheduled check, which OnHide removes using the same key. The static Instance points at the live
 * component between awake and destroy.
 */
using System.Collections.Generic;
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主页面灵兽列表UI
/// </summary>
public class MainPageMonsterUITpl : UIBinderGenerator.MainPageMonsterUITplGen
{
    // ================= 静态属性 =================
    public static MainPageMonsterUITpl Instance { get; private set; }

    private readonly List<MonsterItemUITpl> _listMonsters = new List<MonsterItemUITpl>();
    /// <summary>
    /// Set once InitMonsterList has run, so later shows reuse the built items instead of rebuilding
    /// them.
    /// </summary>
    private bool _monsterListInitialized;

    /// <summary>
    /// The create call in OnShow and the remove call in OnHide both use this key, so the pair must
    /// stay matched.
    /// </summary>
    private const string SCHEDULER_KEY_CHECK_GUIDE_SACRIFICE = "SCHEDULER_KEY_CHECK_GUIDE_SACRIFICE";

    // ================= 生命周期方法 =================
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

        // Recomputed on every show rather than only the first, so the height follows the current
        // canvas size.
        UpdateScrollViewItemHeight();

        if (!_monsterListInitialized)
        {
            InitMonsterList();
        }

        if (!Singleton<GuideManager>.Instance.IsGuideCompleted(GuideType.Sacrifice))
        {
            SingletonBehaviour<Scheduler>.Instance.CreateScheduler(
                SCHEDULER_KEY_CHECK_GUIDE_SACRIFICE, CheckSacrificeGuide, 1f, 0, 5f);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        SingletonBehaviour<Scheduler>.Instance.Remove(SCHEDULER_KEY_CHECK_GUIDE_SACRIFICE);
    }

    public void InitMonsterList()
    {
        // 回收目前的item
        MonsterItemPool.Instance.Despawn(_listMonsters, c_pool_monster_item);

        // 以10个为基础，不随一转二转而增加
        for (int i = 1; i <= GameConst.MONSTER_COUNT; i++)
        {
            var info = MonsterUtils.GetMonster(i);
            // Ids with no monster data are skipped, but the remaining items still go to position i
            // - 1, so positions follow ids rather than a packed count.
            if (info == null)
                continue;

            var monster = MonsterItemPool.Instance.Spawn();
            // The third argument is whether this monster is locked, read from its data.
            c_scrollview_monsters.AddItem(monster, i - 1, MonsterUtils.IsLocked(info));
            monster.SetMonsterId(i);
            monster.SetVisible(true);

            _listMonsters.Add(monster);
        }

        _monsterListInitialized = true;
    }

    /// <summary>
    /// 更新滚动列表item展开时的高度
    /// </summary>
    public void UpdateScrollViewItemHeight()
    {
        var canvas = rectTransform.GetCanvas();
        // With no parent canvas, the previous expanded height is left unchanged.
        if (canvas == null)
            return;
        float decorationsHeight = UIConst.MainTopViewHeight + UIConst.MainBottomViewHeight;

        //获取父画布，即屏幕高度
        float canvasHeight = ((RectTransform)canvas.transform).sizeDelta.y;

        // For example, a 1920 canvas with top and bottom bars summing to 300, a layout spacing of
        // 20 and a notched screen gives 1920 - 300 - 20 - 40 = 1560.
        float itemHeight = canvasHeight - decorationsHeight;

        //减去itemList组件上设置的间距
        var vLayout = c_scrollview_monsters.GetContentVerticalLayoutGroup();
        if (vLayout)
        {
            itemHeight -= vLayout.spacing;
        }

        //减去刘海屏的高度
        if (NotchAdapter.HasNotch())
        {
            itemHeight -= 40;
        }

        c_scrollview_monsters.itemHeightExpanded = itemHeight;
    }

    public void ExpandAllMonsterItems(IFoldingScrollItem focusingItem)
    {
        c_scrollview_monsters.ExpandAllItems(focusingItem);
        // The scroll view and each recorded item are updated separately, and only items held in
        // _listMonsters receive Expand.
        foreach (var monster in _listMonsters)
        {
            monster.Expand();
        }
    }

    public void FoldAllMonsterItems(IFoldingScrollItem focusingItem)
    {
        c_scrollview_monsters.FoldAllItems(focusingItem);
        foreach (var monster in _listMonsters)
        {
            monster.Fold();
        }
    }

    private void CheckSacrificeGuide()
    {
        // While any dialog is open, this call returns without starting the guide.
        if (PopUpManager.Instance.IsAnyDialogDisplaying())
            return;

        Singleton<GuideManager>.Instance.StartSacrificeGuideIfNeeded();
    }
}
