/*
 * Generated base for a nebula item. It binds the nebula image and two containers, one for lines
 * and one for stars, from the same-object UIBinder.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengeNebulaItemUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_nebula;
        protected RectTransform c_panel_nebula_lines;
        /// <summary>
        /// The key is spelled "Panel_nebula_starts" and must match as written.
        /// </summary>
        protected RectTransform c_panel_nebula_starts;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_nebula = _ui_binder.GetUIComponent<Image>("Image_nebula");
            c_panel_nebula_lines = _ui_binder.GetUIComponent<RectTransform>("Panel_nebula_lines");
            c_panel_nebula_starts = _ui_binder.GetUIComponent<RectTransform>("Panel_nebula_starts");
        }
    }
}
