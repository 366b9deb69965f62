/*
 * Binds one bottom-tab toggle: it resolves the on, off and red-dot images and the toggle, then
 * routes every toggle change to a virtual handler that plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

namespace UIBinderGenerator
{
    public class MainTabToggleUITplGen : Belsaro.UITemplate
    {
        protected Belsaro.UIBinder _ui_binder;
        protected UnityEngine.UI.Image c_image_off;
        protected UnityEngine.UI.Image c_image_on;
        protected UnityEngine.UI.Image c_image_red_dot;
        protected UnityEngine.UI.Toggle c_toggle_icon;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = this.gameObject.GetComponent<Belsaro.UIBinder>();
            c_image_off = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_off");
            c_image_on = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_on");
            c_image_red_dot = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_red_dot");
            c_toggle_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Toggle>("Toggle_icon");
			c_toggle_icon.onValueChanged.AddListener((state) =>
			{
				_OnClickToggle_icon(state);
			});
		}

        /// <summary>
        /// This runs on every isOn change, both on and off. In a ToggleGroup, one tap can reach it
        /// on two tabs, once with false and once with true.
        /// </summary>
        protected virtual void _OnClickToggle_icon(bool state) {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
