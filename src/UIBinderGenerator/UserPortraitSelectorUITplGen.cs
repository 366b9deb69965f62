/*
 * Sets up one portrait option when it wakes: it takes the selected-frame image and the portrait
 * toggle from the same object's UIBinder, and sends every toggle change to a virtual handler that
 * plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Belsaro;
namespace UIBinderGenerator
{
	public class UserPortraitSelectorUITplGen : UITemplate
	{
		protected UIBinder _ui_binder;
		//<c_image_portrait_selected_frame:Image>
		protected Image c_image_portrait_selected_frame;
		//<c_toggle_portrait:Toggle>
		protected Toggle c_toggle_portrait;
		protected override void OnAwake()
		{
			base.OnAwake();
			_ui_binder = gameObject.GetComponent<UIBinder>();
			c_image_portrait_selected_frame = _ui_binder.GetUIComponent<Image>("Image_portrait_selected_frame", true);
			c_toggle_portrait = _ui_binder.GetUIComponent<Toggle>("Toggle_portrait", true);
			// Fires when the toggle turns on and when it turns off, with state holding the new
			// value.
			c_toggle_portrait.onValueChanged.AddListener((state) => {_OnClickToggle_portrait(state);});
		}
		protected virtual void _OnClickToggle_portrait(bool state)
		{
			AudioManager.Instance.PlaySound("click_btn.mp3");
		}
		//<AUTOGEN_END>
	}
}
