/*
 * Generated base for a monster selector item. It binds frames, locked and unlocked portrait
 * images, a red dot, the name text and a toggle. The toggle's onValueChanged is forwarded to a
 * virtual handler that plays a click sound.
 */
using Belsaro;
using UnityEngine.UI;

namespace UIBinderGenerator {
    public class ChallengeMonsterSelectorUITplGen : UITemplate {
        protected UIBinder _ui_binder;
        protected Image c_image_normal_frame;
        protected Image c_image_portrait_locked;
        protected Image c_image_portrait_unlocked;
        protected Image c_image_portrait_unlocked_decorator;
        protected Image c_image_red_dot;
        protected Image c_image_selected_frame;
        protected Text c_text_monster_name;
        protected Toggle c_toggle_selector;

        protected override void OnAwake() {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_normal_frame = _ui_binder.GetUIComponent<Image>("Image_normal_frame");
            c_image_portrait_locked = _ui_binder.GetUIComponent<Image>("Image_portrait_locked");
            c_image_portrait_unlocked = _ui_binder.GetUIComponent<Image>("Image_portrait_unlocked");
            c_image_portrait_unlocked_decorator = _ui_binder.GetUIComponent<Image>("Image_portrait_unlocked_decorator");
            c_image_red_dot = _ui_binder.GetUIComponent<Image>("Image_red_dot");
            c_image_selected_frame = _ui_binder.GetUIComponent<Image>("Image_selected_frame");
            c_text_monster_name = _ui_binder.GetUIComponent<Text>("Text_monster_name");
            c_toggle_selector = _ui_binder.GetUIComponent<Toggle>("Toggle_selector");
            // onValueChanged fires for every change of isOn, on or off, including changes made in
            // code, so the handler runs in each case.
            c_toggle_selector.onValueChanged.AddListener((state) => {_OnClickToggle_selector(state);});
        }
        /// <summary>
        /// Overrides should call base to keep the click sound.
        /// </summary>
        protected virtual void _OnClickToggle_selector(bool state) {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
