/*
 * Bottom-bar tab toggle that remembers the page it opens and forwards every toggle change to a
 * callback together with that page. This includes turning off. MainUIScene sets its page, group,
 * callback and red-dot visibility, and SetAsSelected turns it on from code.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
using System;

public class MainTabToggleUITpl : UIBinderGenerator.MainTabToggleUITplGen, IRedDotListener
{
    public UITemplate targetPage { get; private set; }

    private Action<UITemplate, bool> _toggleAction;
    
    public bool isSelected => c_toggle_icon.isOn;

    public void SetTargetPage(UITemplate page)
    {
        targetPage = page;
    }

    public void SetToggleAction(Action<UITemplate, bool> toggleAction)
    {
        _toggleAction = toggleAction;
    }

    public void SetToggleGroup(ToggleGroup tgGroup)
    {
        c_toggle_icon.group = tgGroup;
    }

    public void SetRedDotShow(bool show)
    {
        c_image_red_dot.enabled = show;
    }

    public void SetAsSelected()
    {
        c_toggle_icon.isOn = true;
    }

    protected override void _OnClickToggle_icon(bool state)
    {
        base._OnClickToggle_icon(state);
        // This also fires with state false when the toggle is turned off, so receivers must check
        // the state.
        this._toggleAction?.Invoke(targetPage, state);
    }
}
