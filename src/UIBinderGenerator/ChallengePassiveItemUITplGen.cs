/*
 * Generated base for a passive challenge item. It binds the icon background, the obtained icon, an
 * effect node, a buff text and a requirement text from the same-object UIBinder.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengePassiveItemUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_icon_bg;
        protected Image c_image_icon_got;
        protected RectTransform c_node_effect;
        protected Text c_text_buff;
        protected Text c_text_requirement;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_icon_bg = _ui_binder.GetUIComponent<Image>("Image_icon_bg");
            c_image_icon_got = _ui_binder.GetUIComponent<Image>("Image_icon_got");
            // The key here is "Node_Effect" with a capital E, unlike "Node_effect" in the active
            // item.
            c_node_effect = _ui_binder.GetUIComponent<RectTransform>("Node_Effect");
            c_text_buff = _ui_binder.GetUIComponent<Text>("Text_buff");
            c_text_requirement = _ui_binder.GetUIComponent<Text>("Text_requirement");
        }
    }
}
