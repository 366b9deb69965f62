/*
 * Binds a dialog with exit and confirm buttons and two text fields through the UIBinder on the
 * same GameObject. It then gives each button a virtual handler that plays the click sound. The
 * text fields are fetched but never written here.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class OffLineResultUIDialogGen : UIDialog
    {
        protected  UIBinder _ui_binder;

        protected Button c_button_exit;
        protected Button c_button_know;
        protected Text c_text_count;
        protected Text c_text_dialog;

        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_button_exit = _ui_binder.GetUIComponent<Button>("Button_exit", true);
 			c_button_know = _ui_binder.GetUIComponent<Button>("Button_know", true);
 			c_text_count = _ui_binder.GetUIComponent<Text>("Text_count", true);
 			c_text_dialog = _ui_binder.GetUIComponent<Text>("Text_dialog", true);

            // Each button gets its own listener. An override of one handler leaves the other
            // button playing only the default sound.
            c_button_exit.onClick.AddListener(_OnClickButton_exit);
            c_button_know.onClick.AddListener(_OnClickButton_know);
        }

        //button onclick
        protected virtual void _OnClickButton_exit()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_know()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
