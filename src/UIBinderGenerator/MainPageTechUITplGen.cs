/*
 * Binds the tech page prefab. OnAwake resolves the named children through the UIBinder on the same
 * GameObject into typed fields, then hooks the one-key unlock button and the tech scroll view to
 * virtual handlers that subclasses override. By default only the button handler does anything, and
 * it plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

namespace UIBinderGenerator
{
    public class MainPageTechUITplGen : Belsaro.UITemplate
    {
        protected Belsaro.UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_one_key_unlock;
        protected UnityEngine.UI.Image c_image_bg;
        protected UnityEngine.UI.Image c_image_one_key_unlock_disabled;
        protected UnityEngine.RectTransform c_panel_operation;
        protected UnityEngine.UI.ScrollRect c_scrollview_tech;
        protected Belsaro.SpriteAtlasHelper c_spriteatlas_tech_icon;
        protected UnityEngine.UI.Text c_text_one_key_unlock;
        protected UnityEngine.UI.Text c_text_one_key_unlock_disabled;
        protected UnityEngine.UI.Text c_text_over_label;
        protected UnityEngine.Transform c_qianghualiuguang_effect;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = this.gameObject.GetComponent<Belsaro.UIBinder>();
            c_button_one_key_unlock = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_one_key_unlock");
            c_image_bg = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_bg");
            c_image_one_key_unlock_disabled = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_one_key_unlock_disabled");
            c_panel_operation = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_operation");
            c_qianghualiuguang_effect = _ui_binder.GetUIComponent<UnityEngine.Transform>("qianghualiuguang_Effect");
            c_scrollview_tech = _ui_binder.GetUIComponent<UnityEngine.UI.ScrollRect>("ScrollView_tech");
            c_spriteatlas_tech_icon = _ui_binder.GetUIComponent<Belsaro.SpriteAtlasHelper>("SpriteAtlas_tech_icon");
            c_text_one_key_unlock = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_one_key_unlock");
            c_text_one_key_unlock_disabled = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_one_key_unlock_disabled");
            c_text_over_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_over_label");
			c_button_one_key_unlock.onClick.AddListener(_OnClickButton_one_key_unlock);
			// The lambda forwards the Vector2 that Unity passes on each scroll change, the
			// content's normalized position, to the virtual method, so overrides see every scroll
			// event.
			c_scrollview_tech.onValueChanged.AddListener((vec_scale) =>
			{
				_OnChangeScrollView_tech(vec_scale);
			});
		}

        protected virtual void _OnClickButton_one_key_unlock() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// This method is empty here and plays no sound. It is called each frame the content moves,
        /// including during inertia, so an override should keep its work light.
        /// </summary>
        protected virtual void _OnChangeScrollView_tech(Vector2 vec_scale) {
        }
    }
}
