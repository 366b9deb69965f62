/*
 * Binds an icon image and three texts (name, output intro and output value) through the UIBinder
 * on the same GameObject. It uses UIDialog as its base and adds no listeners or values.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class MainPageBadgNeirongUIDialogGen : UIDialog
    {
        protected UIBinder _ui_binder;
        protected Image c_image_icon;
        protected Text c_text_name;
        protected Text c_text_output_intro;
        protected Text c_text_output_value;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_icon = _ui_binder.GetUIComponent<Image>("Image_icon", true);
            c_text_name = _ui_binder.GetUIComponent<Text>("Text_name", true);
            c_text_output_intro = _ui_binder.GetUIComponent<Text>("Text_output_intro", true);
            c_text_output_value = _ui_binder.GetUIComponent<Text>("Text_output_value", true);
        }
    }
}
