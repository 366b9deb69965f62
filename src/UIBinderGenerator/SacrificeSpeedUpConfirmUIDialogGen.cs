/*
 * Binds the confirm dialog's widgets when it wakes. It finds the UIBinder on the same GameObject
 * and pulls three buttons, an image and two texts out of it by key. Each button's click is then
 * hooked to its own virtual handler. Those handlers only play the shared click sound, so a derived
 * dialog overrides them to act and calls base to keep the sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class SacrificeSpeedUpConfirmUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_cancel;
        protected UnityEngine.UI.Button c_button_close;
        protected UnityEngine.UI.Button c_button_ok;
        protected UnityEngine.UI.Image c_image_diamond_icon;
        protected UnityEngine.UI.Text c_text_cost;
        protected UnityEngine.UI.Text c_text_dialog;
        protected override void OnAwake()
        {
            base.OnAwake();
            // GetComponent returns null when the GameObject has no UIBinder, and every lookup
            // below would then throw, so the prefab must carry one.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_cancel = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_cancel",true);
            c_button_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close",true);
            c_button_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_ok",true);
            c_image_diamond_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_diamond_icon",true);
            c_text_cost = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_cost",true);
            c_text_dialog = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_dialog",true);
            // The delegate is built from a virtual method on this, so a click always runs the most
            // derived override.
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_cancel.onClick.AddListener(_OnClickButton_cancel);
            c_button_ok.onClick.AddListener(_OnClickButton_ok);
        }

        protected virtual void _OnClickButton_close()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        protected virtual void _OnClickButton_cancel()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

        /// <summary>
        /// An override that skips base.\_OnClickButton_ok() also drops the click sound.
        /// </summary>
        protected virtual void _OnClickButton_ok()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }

    }
}
