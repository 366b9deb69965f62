/*
 * Binds a result dialog with close and OK buttons, a content panel and texts for dialog, soul and
 * output multiplier with their labels. All come from the UIBinder on the same GameObject. Each
 * button gets a virtual handler that plays the click sound, and the texts are fetched but not
 * written here.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class SacrificeResultUIDialogGen : UIDialog
    {
        protected  UIBinder _ui_binder;

        protected Button c_button_close;
        protected Button c_button_ok;
        /// <summary>
        /// Named as a panel but requested as Image, so the field holds the panel's graphic rather
        /// than its RectTransform.
        /// </summary>
        protected Image c_panel_content;
        protected Text c_text_dialog;
        protected Text c_text_output_multiplier;
        protected Text c_text_output_multiplier_label;
        protected Text c_text_soul;
        protected Text c_text_soul_label;

        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_button_close = _ui_binder.GetUIComponent<Button>("Button_close", true);
 			c_button_ok = _ui_binder.GetUIComponent<Button>("Button_ok", true);
 			c_panel_content = _ui_binder.GetUIComponent<Image>("Panel_content", true);
 			c_text_dialog = _ui_binder.GetUIComponent<Text>("Text_dialog", true);
 			c_text_output_multiplier = _ui_binder.GetUIComponent<Text>("Text_output_multiplier", true);
 			c_text_output_multiplier_label = _ui_binder.GetUIComponent<Text>("Text_output_multiplier_label", true);
 			c_text_soul = _ui_binder.GetUIComponent<Text>("Text_soul", true);
 			c_text_soul_label = _ui_binder.GetUIComponent<Text>("Text_soul_label", true);

            // Only the two buttons get listeners. Both defaults just play "click_btn.mp3" until a
            // subclass overrides them.
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_ok.onClick.AddListener(_OnClickButton_ok);
        }

        //button onclick
        protected virtual void _OnClickButton_close()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_ok()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
