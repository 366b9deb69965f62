/*
 * Binds the login scene's background, two buttons and two input fields through this GameObject's
 * UIBinder, then wires each button and each input field. Button clicks go to virtual handlers that
 * play the click sound. Input events go to empty virtual handlers with no parameters. All
 * listeners are added after the five fields are resolved.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class LoginUISceneGen : UIScene
    {
        protected UIBinder _ui_binder;
        protected Button c_button_delete_save;
        protected Button c_button_login;
        protected Image c_image_bg;
        protected InputField c_input_passport;
        protected InputField c_input_password;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_delete_save = _ui_binder.GetUIComponent<Button>("Button_delete_save", true);
            c_button_login = _ui_binder.GetUIComponent<Button>("Button_login", true);
            c_image_bg = _ui_binder.GetUIComponent<Image>("Image_bg", true);
            c_input_passport = _ui_binder.GetUIComponent<InputField>("Input_passport", true);
            c_input_password = _ui_binder.GetUIComponent<InputField>("Input_password", true);
            c_button_login.onClick.AddListener(_OnClickButton_login);
            c_button_delete_save.onClick.AddListener(_OnClickButton_delete_save);
            // onEndEdit passes the field's final string, but the wrapper discards it. An override
            // of _OnChangeInput_passport has to read c_input_passport.text itself. Unity raises
            // onEndEdit when editing finishes, not on each keystroke.
            c_input_passport.onEndEdit.AddListener(delegate (string a) { _OnChangeInput_passport(); });
            c_input_password.onEndEdit.AddListener(delegate (string a) { _OnChangeInput_password(); });
        }
        protected virtual void _OnClickButton_login()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickButton_delete_save()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        /// <summary>
        /// The body is empty, so by default nothing happens when editing ends. Unlike the button
        /// handlers, this one plays no sound.
        /// </summary>
        protected virtual void _OnChangeInput_passport()
        {
        }
        protected virtual void _OnChangeInput_password()
        {
        }
    }
}
