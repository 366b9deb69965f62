/*
 * Generated base for the challenge-complete flow. It binds a monster portrait, the buff type and
 * value texts, and two panels, entire and normal challenge, each paired with its own info text,
 * all from the UIBinder on the same GameObject.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengeCompleteUIFlowGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_monster_portrait;
        protected RectTransform c_panel_entire_challenge;
        protected RectTransform c_panel_normal_challenge;
        protected Text c_text_buff_type;
        protected Text c_text_buff_value;
        protected Text c_text_entire_challenge_info;
        protected Text c_text_normal_challenge_info;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_monster_portrait = _ui_binder.GetUIComponent<Image>("Image_monster_portrait");
            // Each panel goes with the info text of the same name, entire or normal.
            c_panel_entire_challenge = _ui_binder.GetUIComponent<RectTransform>("Panel_entire_challenge");
            c_panel_normal_challenge = _ui_binder.GetUIComponent<RectTransform>("Panel_normal_challenge");
            c_text_buff_type = _ui_binder.GetUIComponent<Text>("Text_buff_type");
            c_text_buff_value = _ui_binder.GetUIComponent<Text>("Text_buff_value");
            c_text_entire_challenge_info = _ui_binder.GetUIComponent<Text>("Text_entire_challenge_info");
            c_text_normal_challenge_info = _ui_binder.GetUIComponent<Text>("Text_normal_challenge_info");
        }
    }
}
