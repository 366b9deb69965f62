/*
 * Binds the exit confirmation's close and confirm buttons through this GameObject's UIBinder and
 * attaches a click handler to each. The fields are set before the listeners are added. Both
 * handlers only play the click sound until a subclass overrides them.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class ExitConfirmUIDialogGen : UIDialog
    {
        protected UIBinder _ui_binder;
        protected Button c_button_close;
        protected Button c_button_confirm;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_close = _ui_binder.GetUIComponent<Button>("Button_close", true);
            c_button_confirm = _ui_binder.GetUIComponent<Button>("Button_confirm", true);
            // Each button gets its own virtual handler, so a subclass can give close and confirm
            // different behaviour without checking which button fired.
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_confirm.onClick.AddListener(_OnClickButton_confirm);
        }
        protected virtual void _OnClickButton_close()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickButton_confirm()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
