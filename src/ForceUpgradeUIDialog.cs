/*
 * Dialog that sends the player to an upgrade page: the close button and the ok button both open
 * the same address, so dismissing it still leads to the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceUpgradeUIDialog : UIBinderGenerator.ForceUpgradeUIDialogGen {

    public static ForceUpgradeUIDialog Instance { get; private set; }

    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowDialog(object param = null) {
        base.OnShowDialog(param);
    }

    protected override void _OnClickButton_close() {
        base._OnClickButton_close();
        GoForceUpgrade();
    }

    protected override void _OnClickButton_ok() {
        base._OnClickButton_ok();
        GoForceUpgrade();
    }

    void GoForceUpgrade() { //强制升级UI，按钮回调
        // The address comes from the upgrade_url member of the parameter passed when the dialog
        // was shown.
        Application.OpenURL((string)_show_param.upgrade_url);
    }
}
