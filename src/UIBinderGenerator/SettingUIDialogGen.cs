/*
 * Binds a settings dialog when it wakes. Seven buttons, a label text, an Image node and a
 * RectTransform node come from the UIBinder. Each button's click goes to its own virtual handler,
 * and every one of those handlers only plays the shared click sound. Paired buttons such as bgmOn
 * and bgmOff get separate handlers, so a subclass defines what each half of a pair does by
 * overriding both.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class SettingUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_bgmoff;
        protected UnityEngine.UI.Button c_button_bgmon;
        protected UnityEngine.UI.Button c_button_close;
        protected UnityEngine.UI.Button c_button_effectoff;
        protected UnityEngine.UI.Button c_button_effecton;
        protected UnityEngine.UI.Button c_button_in;
        protected UnityEngine.UI.Button c_button_out;
        /// <summary>
        /// This node is typed Image while c_node_setting is a RectTransform, so the object under
        /// "Node_migration" must carry an Image.
        /// </summary>
        protected UnityEngine.UI.Image c_node_migration;
        protected UnityEngine.RectTransform c_node_setting;
        protected UnityEngine.UI.Text c_label_customer;
        protected override void OnAwake()
        {
            // The override replaces UIDialog's OnAwake, so this call keeps the base work running
            // before the bindings.
            base.OnAwake();
            // Null when the GameObject lacks a UIBinder, and every lookup that follows would then
            // throw.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_bgmoff = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_bgmOff",true);
            c_button_bgmon = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_bgmOn",true);
            c_button_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close",true);
            c_button_effectoff = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_effectOff",true);
            c_button_effecton = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_effectOn",true);
            c_button_in = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_in",true);
            c_button_out = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_out",true);
            c_label_customer = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Label_customer",true);
            c_node_migration = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Node_migration",true);
            c_node_setting = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Node_setting",true);
            // The listeners are added after all lookups, and each one points at a virtual method
            // so overrides get the click.
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_in.onClick.AddListener(_OnClickButton_in);
            c_button_out.onClick.AddListener(_OnClickButton_out);
            c_button_bgmon.onClick.AddListener(_OnClickButton_bgmOn);
            c_button_bgmoff.onClick.AddListener(_OnClickButton_bgmOff);
            c_button_effecton.onClick.AddListener(_OnClickButton_effectOn);
            c_button_effectoff.onClick.AddListener(_OnClickButton_effectOff);
        }

        /// <summary>
        /// Every handler here has the same body, so the sound is the only behaviour a subclass
        /// inherits; an override that skips base is silent.
        /// </summary>
        protected virtual void _OnClickButton_close()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_in()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_out()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        /// <summary>
        /// The on and off buttons of a pair share no handler, so overriding bgmOn leaves bgmOff
        /// playing only the sound.
        /// </summary>
        protected virtual void _OnClickButton_bgmOn()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_bgmOff()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        /// <summary>
        /// effectOn and effectOff follow the same split as the bgm pair.
        /// </summary>
        protected virtual void _OnClickButton_effectOn()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_effectOff()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

    }
}
