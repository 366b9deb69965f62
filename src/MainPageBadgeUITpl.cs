/*
 * Badge collection page with four quality tabs. Each toggle handler restores the previous tab
 * label, records the page index and selected label, highlights that label and rebuilds the grid.
 * On show, toggles are synced to the remembered page and disabled for qualities with no listed
 * badge, labels are reset, the grid is rebuilt and the badge red dot is cleared. The grid holds a
 * BadgeItemPool item for each shown badge, then four blank fillers, plus one more if the total is
 * odd.
 */
using System.Collections.Generic;
using Belsaro;
using UIBinderGenerator;
using UnityEngine;
using UnityEngine.UI;


public class MainPageBadgeUITpl : MainPageBadgeUITplGen
{
    /// <summary>
    /// Index of the shown quality tab, 0 to 3, cast directly to BadgeQualityType; it is not reset
    /// on hide, so reopening shows the same tab.
    /// </summary>
    private int _current_page = 0;
    /// <summary>
    /// Label currently styled as selected; null until InitTextState or a toggle handler sets it,
    /// which RecoverySelectText checks for.
    /// </summary>
    private Text _select_text = null;

    /// <summary>
    /// Built once on the first awake and shared by every instance; the alpha key arrays passed to
    /// them are empty.
    /// </summary>
    static UnityEngine.Gradient toggleTextGradientSelected = null;
    static UnityEngine.Gradient toggleTextGradientUnselected = null;

    public static MainPageBadgeUITpl Instance { get;private set; }

    /// <summary>
    /// Items spawned by UpdateBadgeList, handed back to BadgeItemPool at the start of each rebuild.
    /// </summary>
    private List<BadgeItemUITpl> _badge_list = new List<BadgeItemUITpl>();

    protected override void OnAwake()
    {
        base.OnAwake();
        // The last instance to awake becomes the static Instance; OnDestroy clears it.
        Instance = this;

        if (toggleTextGradientSelected == null)
        {
            toggleTextGradientSelected = new UnityEngine.Gradient();
            GradientColorKey colorKey1 = new GradientColorKey(new Color(0.58f, 0.28f, 0.1f), 0.0f);
            GradientColorKey colorKey2 = new GradientColorKey(new Color(0.8f, 0.46f, 0.21f), 1.0f);
            toggleTextGradientSelected.SetKeys(new GradientColorKey[] { colorKey1, colorKey2 }, new GradientAlphaKey[] { });
        }

        if (toggleTextGradientUnselected == null)
        {
            toggleTextGradientUnselected = new UnityEngine.Gradient();
            GradientColorKey colorKey1 = new GradientColorKey(new Color(0.46f, 0.42f, 0.53f), 0.0f);
            GradientColorKey colorKey2 = new GradientColorKey(new Color(0.32f, 0.28f, 0.38f), 1.0f);
            toggleTextGradientUnselected.SetKeys(new GradientColorKey[] { colorKey1, colorKey2 }, new GradientAlphaKey[] { });
        }
    }

    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    /// <summary>
    /// Each handler plays the switch sound on both on and off events, but only the toggle turning
    /// on changes the page.
    /// </summary>
    protected override void _OnClickToggle_0(bool state)
    {
        AudioManager.Instance.PlaySound("switchBadgeToggle.mp3");

        if (state)
        {
            // Restore the old label before _select_text is overwritten, otherwise it would stay
            // highlighted.
            RecoverySelectText();
            _current_page = 0;
            _select_text = c_label_0;
            UpdateSelectTextState();

            UpdateBadgeList();
        }
    }

    protected override void _OnClickToggle_1(bool state)
    {
        AudioManager.Instance.PlaySound("switchBadgeToggle.mp3");

        if (state)
        {
            RecoverySelectText();
            _current_page = 1;
            _select_text = c_label_1;
            UpdateSelectTextState();

            UpdateBadgeList();
        }
    }

    protected override void _OnClickToggle_2(bool state)
    {
        AudioManager.Instance.PlaySound("switchBadgeToggle.mp3");

        if (state)
        {
            RecoverySelectText();
            _current_page = 2;
            _select_text = c_label_2;
            UpdateSelectTextState();

            UpdateBadgeList();
        }
    }

    protected override void _OnClickToggle_3(bool state)
    {
        AudioManager.Instance.PlaySound("switchBadgeToggle.mp3");

        if (state)
        {
            RecoverySelectText();
            _current_page = 3;
            _select_text = c_label_3;
            UpdateSelectTextState();

            UpdateBadgeList();
        }
    }

    /// <summary>
    /// Order matters: toggles first, then labels reset and the current one restyled, then the grid
    /// rebuilt.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        InitToggleState();
        InitTextState();

        UpdateBadgeList();

        RedDotCheckManager.Instance.SwitchDotState(RedCheckType.Badge, false);
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    private void InitToggleState()
    {
        c_toggle_0.isOn = _current_page == 0;
        c_toggle_1.isOn = 1 == _current_page;
        c_toggle_2.isOn = 2 == _current_page;
        c_toggle_3.isOn = 3 == _current_page;

        // A quality tab stays interactable only if at least one of its configs has a nonzero
        // unlock_type; a null list leaves it disabled.
        bool[] check_quality_list = { false, false, false, false };
        for (int i = 0; i < 4; i++)
        {
            var list = BadgeConfigManager.Instance.GetConfigArrayByQuality((BadgeQualityType)i);
            check_quality_list[i] = false;
            if (list != null)
            {
                foreach (var cfg in list)
                {
                    // Same filter UpdateBadgeList uses to decide which configs get an item.
                    if (cfg.unlock_type != 0)
                        check_quality_list[i] = true;
                }
            }
        }


        c_toggle_0.interactable = check_quality_list[0];
        c_toggle_1.interactable = check_quality_list[1];
        c_toggle_2.interactable = check_quality_list[2];
        c_toggle_3.interactable = check_quality_list[3];
    }

    private void InitTextState()
    {
        //设置渐变颜色
        c_label_0.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientUnselected;
        c_label_1.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientUnselected;
        c_label_2.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientUnselected;
        c_label_3.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientUnselected;

        //关闭描边
        c_label_0.GetComponent<BetterOutline>().enabled = false;
        c_label_1.GetComponent<BetterOutline>().enabled = false;
        c_label_2.GetComponent<BetterOutline>().enabled = false;
        c_label_3.GetComponent<BetterOutline>().enabled = false;

        //字号
        c_label_0.fontSize = 40;
        c_label_1.fontSize = 40;
        c_label_2.fontSize = 40;
        c_label_3.fontSize = 40;

        // _current_page is only ever set to 0 through 3, so one branch always matches.
        if (_current_page == 0)
        {
            _select_text = c_label_0;
        }
        else if (1 == _current_page)
        {
            _select_text = c_label_1;
        }
        else if (2 == _current_page)
        {
            _select_text = c_label_2;
        }
        else if (3 == _current_page)
        {
            _select_text = c_label_3;
        }

        UpdateSelectTextState();
    }

    /// <summary>
    /// Has no null guard, so callers assign _select_text first; sets the selected gradient, outline
    /// and size 60.
    /// </summary>
    private void UpdateSelectTextState()
    {
        //设置渐变颜色
        _select_text.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientSelected;
        //开启描边
        _select_text.GetComponent<BetterOutline>().enabled = true;
        //字号
        _select_text.fontSize = 60;
    }

    /// <summary>
    /// Reverses UpdateSelectTextState; does nothing before any label has been selected.
    /// </summary>
    private void RecoverySelectText()
    {
        if (_select_text == null)
            return;

        //设置渐变颜色
        _select_text.GetComponent<Belsaro.Gradient>().EffectGradient = toggleTextGradientUnselected;
        //关闭描边
        _select_text.GetComponent<BetterOutline>().enabled = false;
        //字号
        _select_text.fontSize = 40;
    }

    private void UpdateBadgeList()
    {
        // Return the previous page's items before spawning new ones into the same scroll content.
        BadgeItemPool.Instance.Despawn(_badge_list);


        var list = BadgeConfigManager.Instance.GetConfigArrayByQuality((BadgeQualityType)_current_page);
        if (list == null)
            return;

        int order = 0;
        foreach (var cfg in list)
        {
            if (cfg.unlock_type != 0)
            {
                var badgeItem = BadgeItemPool.Instance.Spawn(c_scrollview_budge.content);
                // Moving each new item last makes display order follow spawn order.
                badgeItem.transform.SetAsLastSibling();
                // The second argument cycles 0 to 3 across the whole grid, counting real and
                // filler items together; e.g. the sixth item gets 5 % 4 = 1.
                badgeItem.UpdateView(cfg, order % 4);

                _badge_list.Add(badgeItem);

                order++;
            }
        }

        // Four blank items, with a null config and the third argument true, follow the real
        // badges.
        for (int i = 0; i < 4; i++)
        {
            var badgeItem = BadgeItemPool.Instance.Spawn(c_scrollview_budge.content);
            badgeItem.transform.SetAsLastSibling();
            badgeItem.UpdateView(null, order % 4, true);

            _badge_list.Add(badgeItem);

            order++;
        }

        // Pads to an even total: e.g. 3 badges plus 4 fillers leaves order at 7, so one more blank
        // is added with 7 % 4 = 3.
        if (order % 2 == 1)
        {
            var badgeItem = BadgeItemPool.Instance.Spawn(c_scrollview_budge.content);
            badgeItem.transform.SetAsLastSibling();
            badgeItem.UpdateView(null, order % 4, true);

            _badge_list.Add(badgeItem);
        }
    }
}
