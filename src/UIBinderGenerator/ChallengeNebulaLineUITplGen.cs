/*
 * Generated base for a nebula line. It binds the on and off images used for the line's two looks.
 */
using Belsaro;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengeNebulaLineUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_line_off;
        protected Image c_image_line_on;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_line_off = _ui_binder.GetUIComponent<Image>("Image_line_off");
            c_image_line_on = _ui_binder.GetUIComponent<Image>("Image_line_on");
        }
    }
}
