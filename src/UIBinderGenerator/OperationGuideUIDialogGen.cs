/*
 * Binds the parts of a guide overlay: four mask images, a highlight area, an arrow, a tip bubble,
 * a continue text and container nodes. All come from the UIBinder on the same GameObject. Only two
 * components are clickable, the dummy button and the event blocker, and each gets a virtual
 * handler that plays the click sound. Positioning and showing the masks, arrow and bubble is not
 * done here, so a subclass must drive them through these fields after OnAwake.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class OperationGuideUIDialogGen : UIDialog
    {
        protected  UIBinder _ui_binder;

        protected Button c_button_dummy;
        /// <summary>
        /// Typed Button rather than Image, so clicks landing on it go to _OnClickEvent_blocker
        /// instead of passing through.
        /// </summary>
        protected Button c_event_blocker;
        protected Image c_image_arrow;
        protected Image c_image_bubble_bg;
        protected Image c_image_highlight_area;
        /// <summary>
        /// Four separate mask images, one per side, fetched individually. Each has its own field,
        /// so every side can be sized on its own.
        /// </summary>
        protected Image c_image_mask_bottom;
        protected Image c_image_mask_left;
        protected Image c_image_mask_right;
        protected Image c_image_mask_top;
        /// <summary>
        /// Containers and indicators are fetched only as RectTransform, so this class uses them for
        /// layout and grouping and requests no graphic from them.
        /// </summary>
        protected RectTransform c_container_button;
        protected RectTransform c_container_indicators;
        protected RectTransform c_container_masks;
        protected RectTransform c_indicator_arrow;
        protected RectTransform c_indicator_bubble;
        protected RectTransform c_indicator_highlight_area;
        protected RectTransform c_mount_effect;
        protected Text c_text_bubble_tips;
        protected Text c_text_continue;

        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_button_dummy = _ui_binder.GetUIComponent<Button>("Button_dummy", true);
 			c_container_button = _ui_binder.GetUIComponent<RectTransform>("Container_button", true);
 			c_container_indicators = _ui_binder.GetUIComponent<RectTransform>("Container_indicators", true);
 			c_container_masks = _ui_binder.GetUIComponent<RectTransform>("Container_masks", true);
 			c_event_blocker = _ui_binder.GetUIComponent<Button>("Event_blocker", true);
 			c_image_arrow = _ui_binder.GetUIComponent<Image>("Image_arrow", true);
 			c_image_bubble_bg = _ui_binder.GetUIComponent<Image>("Image_bubble_bg", true);
 			c_image_highlight_area = _ui_binder.GetUIComponent<Image>("Image_highlight_area", true);
 			c_image_mask_bottom = _ui_binder.GetUIComponent<Image>("Image_mask_bottom", true);
 			c_image_mask_left = _ui_binder.GetUIComponent<Image>("Image_mask_left", true);
 			c_image_mask_right = _ui_binder.GetUIComponent<Image>("Image_mask_right", true);
 			c_image_mask_top = _ui_binder.GetUIComponent<Image>("Image_mask_top", true);
 			c_indicator_arrow = _ui_binder.GetUIComponent<RectTransform>("Indicator_arrow", true);
 			c_indicator_bubble = _ui_binder.GetUIComponent<RectTransform>("Indicator_bubble", true);
 			c_indicator_highlight_area = _ui_binder.GetUIComponent<RectTransform>("Indicator_highlight_area", true);
 			// This key starts in lower case, unlike the others, and must be kept exactly as the
 			// binder registers it.
 			c_mount_effect = _ui_binder.GetUIComponent<RectTransform>("mount_effect", true);
 			c_text_bubble_tips = _ui_binder.GetUIComponent<Text>("Text_bubble_tips", true);
 			c_text_continue = _ui_binder.GetUIComponent<Text>("Text_continue", true);

            // Only the two Button fields receive listeners. Images and texts in this dialog have
            // no click handling here.
            c_event_blocker.onClick.AddListener(_OnClickEvent_blocker);
            c_button_dummy.onClick.AddListener(_OnClickButton_dummy);
        }

        //button onclick
        protected virtual void _OnClickEvent_blocker()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_dummy()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
