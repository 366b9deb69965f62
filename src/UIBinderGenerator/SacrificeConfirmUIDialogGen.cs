/*
 * Binds a confirmation dialog with a close button, two sacrifice choices and a background image
 * through the UIBinder on its GameObject. It then attaches a virtual click handler to each of the
 * three buttons. Each default handler only plays the click sound, so telling the normal choice
 * from the super choice is left to overrides.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class SacrificeConfirmUIDialogGen : UIDialog
    {
        protected  UIBinder _ui_binder;

        protected Button c_button_close;
        protected Button c_button_sacrifice_normal;
        protected Button c_button_sacrifice_super;
        protected Image c_image_bg;

        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_button_close = _ui_binder.GetUIComponent<Button>("Button_close", true);
 			c_button_sacrifice_normal = _ui_binder.GetUIComponent<Button>("Button_sacrifice_normal", true);
 			c_button_sacrifice_super = _ui_binder.GetUIComponent<Button>("Button_sacrifice_super", true);
 			c_image_bg = _ui_binder.GetUIComponent<Image>("Image_bg", true);

            // All three buttons are wired after every lookup has finished. The background image
            // gets no listener.
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_sacrifice_normal.onClick.AddListener(_OnClickButton_sacrifice_normal);
            c_button_sacrifice_super.onClick.AddListener(_OnClickButton_sacrifice_super);
        }

        //button onclick
        protected virtual void _OnClickButton_close()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_sacrifice_normal()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Separate from the normal-sacrifice handler, so an override can treat the two choices
        /// differently.
        /// </summary>
        protected virtual void _OnClickButton_sacrifice_super()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
