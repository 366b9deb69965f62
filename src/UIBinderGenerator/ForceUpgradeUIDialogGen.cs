/*
 * Binds the upgrade dialog's message text and its close and ok buttons through this GameObject's
 * UIBinder. Once all three fields are set, both buttons are wired to virtual handlers that play
 * the click sound and nothing else.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class ForceUpgradeUIDialogGen : UIDialog
    {
        protected UIBinder _ui_binder;
        protected Button c_button_close;
        protected Button c_button_ok;
        protected Text c_text_dialog;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_close = _ui_binder.GetUIComponent<Button>("Button_close", true);
            c_button_ok = _ui_binder.GetUIComponent<Button>("Button_ok", true);
            // The message is fetched as a Text, and no value is written to it here. Any wording
            // comes from a subclass.
            c_text_dialog = _ui_binder.GetUIComponent<Text>("Text_dialog", true);
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_ok.onClick.AddListener(_OnClickButton_ok);
        }
        protected virtual void _OnClickButton_close()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickButton_ok()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
