/*
 * Binds a dialog's close button, a node RectTransform and three texts from the UIBinder when it
 * wakes. It makes the close button play the click sound through a virtual handler. Nothing here
 * fills the three texts.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class ScoreInfoUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_close;
        protected UnityEngine.RectTransform c_node_setting;
        protected UnityEngine.UI.Text c_text_diamond;
        protected UnityEngine.UI.Text c_text_score;
        protected UnityEngine.UI.Text c_text_user_level;
        protected override void OnAwake()
        {
            base.OnAwake();
            // The GameObject must carry a UIBinder; without one this is null and the lookups below
            // throw.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close",true);
            c_node_setting = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Node_setting",true);
            c_text_diamond = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_Diamond",true);
            c_text_score = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_Score",true);
            c_text_user_level = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_user_level",true);
            c_button_close.onClick.AddListener(_OnClickButton_close);
        }

        /// <summary>
        /// The listener calls this virtually, so an override runs instead; call base to keep the
        /// click sound.
        /// </summary>
        protected virtual void _OnClickButton_close()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
