/*
 * Dialog that closes on either the close or the ok button, after the generated base handlers run,
 * and exposes itself through a static Instance while it exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class NewbieGuideCompleteUIDialog : UIBinderGenerator.NewbieGuideCompleteUIDialogGen {
    public static NewbieGuideCompleteUIDialog Instance { get; private set; }

    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    protected override void _OnClickButton_close() {
        base._OnClickButton_close();
        CloseDialog();
    }

    protected override void _OnClickButton_ok() {
        base._OnClickButton_ok();

        CloseDialog();
    }
}
