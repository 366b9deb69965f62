/*
 * Generated base for an active challenge item. It binds the icon background, the obtained icon, an
 * effect node and a requirement text through the same-object UIBinder.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengeActiveItemUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_icon_bg;
        protected Image c_image_icon_got;
        protected RectTransform c_node_effect;
        protected Text c_text_requirement;
        protected Transform c_challengepassiveitemuitpl_effect;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            // Bound as a plain Transform under the key "ChallengePassiveItemUITpl_Effect", apart
            // from the Node_effect RectTransform.
            c_challengepassiveitemuitpl_effect = _ui_binder.GetUIComponent<Transform>("ChallengePassiveItemUITpl_Effect");
            c_image_icon_bg = _ui_binder.GetUIComponent<Image>("Image_icon_bg");
            c_image_icon_got = _ui_binder.GetUIComponent<Image>("Image_icon_got");
            c_node_effect = _ui_binder.GetUIComponent<RectTransform>("Node_effect");
            c_text_requirement = _ui_binder.GetUIComponent<Text>("Text_requirement");
        }
    }
}
