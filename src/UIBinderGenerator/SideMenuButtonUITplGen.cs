/*
 * Binds a reusable template, derived from UITemplate rather than UIDialog, with an icon button, a
 * red dot image and a description text. Clicking the icon plays the click sound through a virtual
 * handler. Derived templates override that handler to act.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class SideMenuButtonUITplGen : UITemplate
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_icon;
        protected UnityEngine.UI.Image c_image_red_dot;
        protected UnityEngine.UI.Text c_text_desc;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_icon",true);
            c_image_red_dot = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_red_dot",true);
            c_text_desc = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_desc",true);
            // The delegate targets a virtual method, so each template instance's own override runs
            // on its click.
            c_button_icon.onClick.AddListener(_OnClickButton_icon);
        }

        /// <summary>
        /// Call base in an override to keep the click sound.
        /// </summary>
        protected virtual void _OnClickButton_icon()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
