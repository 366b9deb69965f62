/*
 * Is one portrait choice in the creation dialog. Initialize stores the item's config and callback
 * and joins its toggle to the shared group; when the toggle turns on, the config is passed back to
 * the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using UIBinderGenerator;
using System;

public class UserPortraitSelectorUITpl : UserPortraitSelectorUITplGen
{
    PortraitConfig _config;

    Action<PortraitConfig> _toggleAction;

    protected override void OnAwake()
    {
        base.OnAwake();

        // Every awakened item registers its own GameObject as the pool's template prefab.
        UserPortraitSelectorPool.Instance.SetTemplatePrefab(this.gameObject);
    }

    public void Initialize(PortraitConfig cfg, ToggleGroup toggleGroup, Action<PortraitConfig> toggleAction)
    {
        _config = cfg;

        _toggleAction = toggleAction;

        c_toggle_portrait.group = toggleGroup;
    }

    public void setSelected()
    {
        c_toggle_portrait.isOn = true;
    }

    protected override void _OnClickToggle_portrait(bool state)
    {
        base._OnClickToggle_portrait(state);

        // Only the on state is reported, so the toggle that switches off in the same group change
        // never overwrites the selection.
        if (state)
        {
            _toggleAction?.Invoke(_config);
        }
    }
}
