/*
 * Binds the loading scene's background images, progress bar parts, container and node transforms,
 * and three texts through the UIBinder on the same GameObject. OnAwake runs the base setup,
 * fetches the binder and resolves the nine fields. It registers no listeners and sets no values,
 * so progress, tips and advice are all shown through a subclass using these fields.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class LoadingUISceneGen : UIScene
    {
        protected UIBinder _ui_binder;
        protected Image c_image_bg;
        protected Image c_image_progress_bar_bg;
        protected Image c_image_progress_bar_fill;
        protected Image c_image_pure_color;
        protected RectTransform c_container_progress;
        protected RectTransform c_node_dragon;
        protected Text c_text_health_advice;
        protected Text c_text_progress_value;
        protected Text c_text_tips;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            // Fields are assigned in the string order of their keys, which puts Container_progress
            // before the Image_ keys. The fields' own declaration order groups them by type
            // instead.
            c_container_progress = _ui_binder.GetUIComponent<RectTransform>("Container_progress", true);
            c_image_bg = _ui_binder.GetUIComponent<Image>("Image_bg", true);
            c_image_progress_bar_bg = _ui_binder.GetUIComponent<Image>("Image_progress_bar_bg", true);
            // The bar's background and fill are separate Image fields, so each can be changed
            // without touching the other.
            c_image_progress_bar_fill = _ui_binder.GetUIComponent<Image>("Image_progress_bar_fill", true);
            c_image_pure_color = _ui_binder.GetUIComponent<Image>("Image_pure_color", true);
            c_node_dragon = _ui_binder.GetUIComponent<RectTransform>("Node_dragon", true);
            c_text_health_advice = _ui_binder.GetUIComponent<Text>("Text_health_advice", true);
            c_text_progress_value = _ui_binder.GetUIComponent<Text>("Text_progress_value", true);
            c_text_tips = _ui_binder.GetUIComponent<Text>("Text_tips", true);
        }
    }
}
