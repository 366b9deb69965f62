/*
 * Binds a dialog with two buttons and two text fields, for money and time, through the UIBinder on
 * the same GameObject. It then attaches a virtual click handler to each button that plays the
 * shared click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class OffLineRewardUIDialogGen : UIDialog
    {
        protected  UIBinder _ui_binder;

        protected Button c_button_bounds;
        protected Button c_button_exit;
        protected Text c_text_money;
        protected Text c_text_time;

        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_button_bounds = _ui_binder.GetUIComponent<Button>("Button_bounds", true);
 			c_button_exit = _ui_binder.GetUIComponent<Button>("Button_exit", true);
 			c_text_money = _ui_binder.GetUIComponent<Text>("Text_money", true);
 			c_text_time = _ui_binder.GetUIComponent<Text>("Text_time", true);

            // Listeners are added in a different order than the fields are fetched. This has no
            // effect, since each listener belongs to a different button.
            c_button_exit.onClick.AddListener(_OnClickButton_exit);
            c_button_bounds.onClick.AddListener(_OnClickButton_bounds);
        }

        //button onclick
        protected virtual void _OnClickButton_exit()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_bounds()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
