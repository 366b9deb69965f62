/*
 * Generated base for a badge item. In OnAwake it takes the UIBinder on the same GameObject and
 * looks up each widget by its string key into a protected field for a subclass to drive. Each
 * field name is its key lowercased with a c_ prefix.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class BadgeItemUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        /// <summary>
        /// Four background images, keyed image_bg_0 to image_bg_3.
        /// </summary>
        protected Image c_image_bg_0;
        protected Image c_image_bg_1;
        protected Image c_image_bg_2;
        protected Image c_image_bg_3;
        protected Image c_image_lock_badge;
        protected Image c_image_new;
        protected Image c_image_unlock_badge;
        protected Image c_imgae_process;
        /// <summary>
        /// Separate containers for the locked and unlocked layouts, each with its own badge image
        /// and output text.
        /// </summary>
        protected RectTransform c_node_lock;
        protected RectTransform c_node_unlock;
        protected Text c_text_intro;
        protected Text c_text_name;
        protected Text c_text_output_intro_lock;
        protected Text c_text_output_intro_unlock;
        protected Text c_text_unlock_process;
        protected Text c_text_unlock_type_intro;

        /// <summary>
        /// base.OnAwake runs first; every lookup then depends on a UIBinder being present on this
        /// GameObject.
        /// </summary>
        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_bg_0 = _ui_binder.GetUIComponent<Image>("image_bg_0");
            c_image_bg_1 = _ui_binder.GetUIComponent<Image>("image_bg_1");
            c_image_bg_2 = _ui_binder.GetUIComponent<Image>("image_bg_2");
            c_image_bg_3 = _ui_binder.GetUIComponent<Image>("image_bg_3");
            c_image_lock_badge = _ui_binder.GetUIComponent<Image>("Image_lock_badge");
            c_image_new = _ui_binder.GetUIComponent<Image>("Image_new");
            c_image_unlock_badge = _ui_binder.GetUIComponent<Image>("Image_unlock_badge");
            // Field and key both use the spelling "imgae_process", so they must be renamed
            // together.
            c_imgae_process = _ui_binder.GetUIComponent<Image>("imgae_process");
            c_node_lock = _ui_binder.GetUIComponent<RectTransform>("Node_lock");
            c_node_unlock = _ui_binder.GetUIComponent<RectTransform>("Node_unlock");
            c_text_intro = _ui_binder.GetUIComponent<Text>("Text_intro");
            c_text_name = _ui_binder.GetUIComponent<Text>("Text_name");
            c_text_output_intro_lock = _ui_binder.GetUIComponent<Text>("Text_output_intro_lock");
            c_text_output_intro_unlock = _ui_binder.GetUIComponent<Text>("Text_output_intro_unlock");
            c_text_unlock_process = _ui_binder.GetUIComponent<Text>("Text_unlock_process");
            c_text_unlock_type_intro = _ui_binder.GetUIComponent<Text>("Text_unlock_type_intro");
        }
    }
}
