/*
 * Sets up the create-user dialog when it wakes: it fetches the buttons, name field, frame, name
 * panel, tip text and portrait toggle group from the UIBinder on the same object, then wires the
 * buttons and field to virtual handlers. The base handlers only play the click sound or do
 * nothing, so subclasses override them to add behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Belsaro;
namespace UIBinderGenerator
{
	public class UserCreateUIDialogGen : UIDialog
	{
		protected UIBinder _ui_binder;
		//<c_button_confirm:Button>
		protected Button c_button_confirm;
		//<c_button_name_random:Button>
		protected Button c_button_name_random;
		//<c_panel_frame:Image>
		protected Image c_panel_frame;
		//<c_inputfield_name:InputField>
		protected InputField c_inputfield_name;
		//<c_panel_name:RectTransform>
		protected RectTransform c_panel_name;
		//<c_text_name_tips:Text>
		protected Text c_text_name_tips;
		//<c_panel_portraits:ToggleGroup>
		protected ToggleGroup c_panel_portraits;
		protected override void OnAwake()
		{
			base.OnAwake();
			// The UIBinder must sit on this GameObject, or the lookups below fail with a null
			// reference.
			_ui_binder = gameObject.GetComponent<UIBinder>();
			c_button_confirm = _ui_binder.GetUIComponent<Button>("Button_confirm", true);
			c_button_name_random = _ui_binder.GetUIComponent<Button>("Button_name_random", true);
			c_inputfield_name = _ui_binder.GetUIComponent<InputField>("InputField_name", true);
			c_panel_frame = _ui_binder.GetUIComponent<Image>("Panel_frame", true);
			c_panel_name = _ui_binder.GetUIComponent<RectTransform>("Panel_name", true);
			c_panel_portraits = _ui_binder.GetUIComponent<ToggleGroup>("Panel_portraits", true);
			c_text_name_tips = _ui_binder.GetUIComponent<Text>("Text_name_tips", true);
			// Listeners go on after the lookups because they attach to the components those
			// lookups return.
			c_button_name_random.onClick.AddListener(_OnClickButton_name_random);
			c_button_confirm.onClick.AddListener(_OnClickButton_confirm);
			// The entered text is dropped, so an override must read c_inputfield_name itself.
			c_inputfield_name.onEndEdit.AddListener((text) => {_OnChangeInputField_name();});
		}
		/// <summary>
		/// Overrides that skip the base call lose the click sound.
		/// </summary>
		protected virtual void _OnClickButton_name_random()
		{
			AudioManager.Instance.PlaySound("click_btn.mp3");
		}
		protected virtual void _OnClickButton_confirm()
		{
			AudioManager.Instance.PlaySound("click_btn.mp3");
		}
		protected virtual void _OnChangeInputField_name()
		{
		}
		//<AUTOGEN_END>
	}
}
