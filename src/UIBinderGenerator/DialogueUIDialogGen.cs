/*
 * Binds the dialogue dialog's seven named child widgets through the UIBinder on the same
 * GameObject and hooks both of its buttons to click handlers. OnAwake runs the base setup, fetches
 * the binder, resolves each field by its string key, and adds the listeners only after every field
 * is set, since AddListener on a null button would throw. Both handlers only play the shared click
 * sound, and a subclass overrides them to give the buttons behaviour.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class DialogueUIDialogGen : UIDialog
    {
        protected UIBinder _ui_binder;
        protected Button c_button_dialog_continue;
        protected Button c_event_blocker;
        protected Image c_image_character;
        protected Image c_image_dialogue_bg;
        protected Image c_image_mask;
        protected RectTransform c_panel_content;
        protected Text c_text_dialogue_content;
        protected override void OnAwake()
        {
            base.OnAwake();
            // Every lookup below goes through this binder, so the dialog needs a UIBinder on its
            // own GameObject. Each key must match the binder's entry, not the field name.
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_dialog_continue = _ui_binder.GetUIComponent<Button>("Button_dialog_continue", true);
            c_event_blocker = _ui_binder.GetUIComponent<Button>("Event_blocker", true);
            c_image_character = _ui_binder.GetUIComponent<Image>("Image_character", true);
            c_image_dialogue_bg = _ui_binder.GetUIComponent<Image>("Image_dialogue_bg", true);
            c_image_mask = _ui_binder.GetUIComponent<Image>("Image_mask", true);
            c_panel_content = _ui_binder.GetUIComponent<RectTransform>("Panel_content", true);
            c_text_dialogue_content = _ui_binder.GetUIComponent<Text>("Text_dialogue_content", true);
            c_event_blocker.onClick.AddListener(_OnClickEvent_blocker);
            c_button_dialog_continue.onClick.AddListener(_OnClickButton_dialog_continue);
        }
        /// <summary>
        /// The listener is registered as a method group of this virtual method, so an override runs
        /// on click. An override that skips the base call also drops the click sound.
        /// </summary>
        protected virtual void _OnClickEvent_blocker()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickButton_dialog_continue()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
