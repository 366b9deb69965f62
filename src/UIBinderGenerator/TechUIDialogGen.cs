/*
 * Binds a dialog's two buttons, an image, a ScrollRect, a SpriteAtlasHelper and a text from the
 * UIBinder on wake. Both button handlers and the scroll handler are empty virtual methods, so
 * every reaction to input comes from subclass overrides.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class TechUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_close_panel;
        protected UnityEngine.UI.Button c_button_one_key_unlock;
        protected UnityEngine.UI.Image c_image_one_key_unlock_disabled;
        protected UnityEngine.UI.ScrollRect c_scrollview_tech;
        /// <summary>
        /// The same generic lookup that fetches Unity widgets is also used here for a
        /// Belsaro.SpriteAtlasHelper component.
        /// </summary>
        protected Belsaro.SpriteAtlasHelper c_spriteatlas_tech_icon;
        protected UnityEngine.UI.Text c_text_over_label;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_close_panel = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close_panel",true);
            c_button_one_key_unlock = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_one_key_unlock",true);
            c_image_one_key_unlock_disabled = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_one_key_unlock_disabled",true);
            c_scrollview_tech = _ui_binder.GetUIComponent<UnityEngine.UI.ScrollRect>("ScrollView_tech",true);
            c_spriteatlas_tech_icon = _ui_binder.GetUIComponent<Belsaro.SpriteAtlasHelper>("SpriteAtlas_tech_icon",true);
            c_text_over_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_over_label",true);
            c_button_close_panel.onClick.AddListener(_OnClickButton_close_panel);
            c_button_one_key_unlock.onClick.AddListener(_OnClickButton_one_key_unlock);
            // The lambda forwards ScrollRect.onValueChanged's argument, the normalized scroll
            // position with each axis from 0 to 1. For example, a vertical list scrolled to its
            // top passes y = 1, and at its bottom y = 0.
            c_scrollview_tech.onValueChanged.AddListener((Vector2 vec_scale) => { _OnChangeScrollView_tech(vec_scale);});
        }

        /// <summary>
        /// Empty; neither button handler here plays the click sound, unlike most sibling dialogs.
        /// </summary>
        protected virtual void _OnClickButton_close_panel()
        {
        }

        protected virtual void _OnClickButton_one_key_unlock()
        {
        }

        /// <summary>
        /// Runs on every change of scroll position, including while dragging or coasting, so work
        /// placed here repeats many times per gesture.
        /// </summary>
        protected virtual void _OnChangeScrollView_tech(Vector2 vec_scale)
        {
        }

    }
}
