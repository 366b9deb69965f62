/*
 * Binds a dialog of six buttons, an Image panel and an InputField from the UIBinder on wake. Each
 * button click plays the click sound through its own virtual handler. Ending an edit in the input
 * field calls a parameterless handler whose body is empty. Subclasses override these handlers to
 * act.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class TestUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_clear;
        protected UnityEngine.UI.Button c_button_close;
        protected UnityEngine.UI.Button c_button_diamond;
        protected UnityEngine.UI.Button c_button_offline;
        protected UnityEngine.UI.Button c_button_output;
        protected UnityEngine.UI.Button c_button_reset;
        protected UnityEngine.UI.Image c_panel_test;
        /// <summary>
        /// The key "input_param" starts lowercase, yet the field still follows the c\_ plus
        /// lowercased key pattern.
        /// </summary>
        protected UnityEngine.UI.InputField c_input_param;
        protected override void OnAwake()
        {
            // Keeps UIDialog's own OnAwake running, which the override would otherwise replace.
            base.OnAwake();
            // The lookups below throw if the GameObject has no UIBinder, because this is then
            // null.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_clear = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_clear",true);
            c_button_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close",true);
            c_button_diamond = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_diamond",true);
            c_button_offline = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_offline",true);
            c_button_output = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_output",true);
            c_button_reset = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_reset",true);
            c_input_param = _ui_binder.GetUIComponent<UnityEngine.UI.InputField>("input_param",true);
            c_panel_test = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Panel_test",true);
            // Listeners are registered once here, after every field is assigned, each to a virtual
            // method so overrides get the event.
            c_button_output.onClick.AddListener(_OnClickButton_output);
            c_button_offline.onClick.AddListener(_OnClickButton_offline);
            c_button_reset.onClick.AddListener(_OnClickButton_reset);
            c_button_diamond.onClick.AddListener(_OnClickButton_diamond);
            c_button_clear.onClick.AddListener(_OnClickButton_clear);
            c_button_close.onClick.AddListener(_OnClickButton_close);
            // onEndEdit fires when editing finishes, on submit or when the field loses focus. The
            // lambda drops the string it receives, so a handler override must read
            // c_input_param.text for the value.
            c_input_param.onEndEdit.AddListener((string a) => { _OnChangeinput_param();});
        }

        /// <summary>
        /// Each button handler only plays the click sound; an override that skips base also loses
        /// it.
        /// </summary>
        protected virtual void _OnClickButton_output()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_offline()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_reset()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_diamond()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        /// <summary>
        /// Button_clear and Button_reset have separate handlers, so each needs its own override.
        /// </summary>
        protected virtual void _OnClickButton_clear()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_close()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        /// <summary>
        /// Empty and silent, unlike the button handlers; what a finished edit does is left to an
        /// override.
        /// </summary>
        protected virtual void _OnChangeinput_param()
        {
        }

    }
}
