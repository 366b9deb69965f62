/*
 * Binds the badge page's header image, scroll view, four toggles with their labels and a toggle
 * group through this GameObject's UIBinder. It then wires the scroll view and each toggle to
 * virtual handlers. The scroll handler is empty. The toggle handlers play the click sound whatever
 * state they receive, and a subclass overrides them to act on a selection.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class MainPageBadgeUITplGen : UITemplate
    {
        protected UIBinder _ui_binder;
        protected Image c_image_taitou_bj;
        protected ScrollRect c_scrollview_budge;
        /// <summary>
        /// Label_N and Toggle_N share an index, so label 2 belongs to toggle 2. The group, the
        /// toggles and the labels are kept in separate fields.
        /// </summary>
        protected Text c_label_0;
        protected Text c_label_1;
        protected Text c_label_2;
        protected Text c_label_3;
        protected Toggle c_toggle_0;
        protected Toggle c_toggle_1;
        protected Toggle c_toggle_2;
        protected Toggle c_toggle_3;
        /// <summary>
        /// The toggle group is fetched, but nothing here assigns it to the toggles. Any link
        /// between them is already in the scene or made by a subclass.
        /// </summary>
        protected ToggleGroup c_toggle_quality;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_taitou_bj = _ui_binder.GetUIComponent<Image>("Image_taitou_bj", true);
            c_label_0 = _ui_binder.GetUIComponent<Text>("Label_0", true);
            c_label_1 = _ui_binder.GetUIComponent<Text>("Label_1", true);
            c_label_2 = _ui_binder.GetUIComponent<Text>("Label_2", true);
            c_label_3 = _ui_binder.GetUIComponent<Text>("Label_3", true);
            c_scrollview_budge = _ui_binder.GetUIComponent<ScrollRect>("ScrollView_budge", true);
            c_toggle_0 = _ui_binder.GetUIComponent<Toggle>("Toggle_0", true);
            c_toggle_1 = _ui_binder.GetUIComponent<Toggle>("Toggle_1", true);
            c_toggle_2 = _ui_binder.GetUIComponent<Toggle>("Toggle_2", true);
            c_toggle_3 = _ui_binder.GetUIComponent<Toggle>("Toggle_3", true);
            c_toggle_quality = _ui_binder.GetUIComponent<ToggleGroup>("Toggle_quality", true);
            // ScrollRect.onValueChanged passes the normalized scroll position, whose x and y
            // usually run from 0 to 1. The wrapper forwards it unchanged, despite the parameter's
            // name.
            c_scrollview_budge.onValueChanged.AddListener(delegate (Vector2 vec_scale) { _OnChangeScrollView_budge(vec_scale); });
            // Unity raises Toggle.onValueChanged on both switching on and switching off. If these
            // toggles share a group, one change of selection fires two calls: false for the old
            // toggle and true for the new one.
            c_toggle_0.onValueChanged.AddListener(delegate (bool state) { _OnClickToggle_0(state); });
            c_toggle_1.onValueChanged.AddListener(delegate (bool state) { _OnClickToggle_1(state); });
            c_toggle_2.onValueChanged.AddListener(delegate (bool state) { _OnClickToggle_2(state); });
            c_toggle_3.onValueChanged.AddListener(delegate (bool state) { _OnClickToggle_3(state); });
        }
        protected virtual void _OnChangeScrollView_budge(Vector2 vec_scale)
        {
        }
        /// <summary>
        /// The state argument is ignored here, so the sound plays for both true and false calls. An
        /// override can test state to react only when this toggle turns on.
        /// </summary>
        protected virtual void _OnClickToggle_0(bool state)
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickToggle_1(bool state)
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickToggle_2(bool state)
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickToggle_3(bool state)
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
