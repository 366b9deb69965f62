/*
 * Generated base for an alert flow. In OnAwake it takes the UIBinder on the same GameObject and
 * binds the "Text_msg" label for a subclass to fill.
 */
using Belsaro;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class AutoAlertUIFlowGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Text c_text_msg;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_text_msg = _ui_binder.GetUIComponent<Text>("Text_msg");
        }
    }
}
