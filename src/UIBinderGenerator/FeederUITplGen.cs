/*
 * Binds the feeder template's feed button, its button image, a text panel and two feed-count texts
 * through the UIBinder on the same GameObject. After every field is resolved, the feed button is
 * wired to a virtual handler that only plays the click sound, which a subclass overrides.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class FeederUITplGen : UITemplate
    {
        protected UIBinder _ui_binder;
        protected Button c_button_feed;
        protected HorizontalLayoutGroup c_panel_text;
        protected Image c_image_btn_feed_1;
        protected Text c_text_feed_times;
        protected Text c_text_feed_times_symbol;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_feed = _ui_binder.GetUIComponent<Button>("Button_feed", true);
            c_image_btn_feed_1 = _ui_binder.GetUIComponent<Image>("Image_btn_feed_1", true);
            // The panel is fetched as its HorizontalLayoutGroup component, not as a plain
            // RectTransform, so the key must name an object that carries that layout component.
            c_panel_text = _ui_binder.GetUIComponent<HorizontalLayoutGroup>("Panel_text", true);
            c_text_feed_times = _ui_binder.GetUIComponent<Text>("Text_feed_times", true);
            c_text_feed_times_symbol = _ui_binder.GetUIComponent<Text>("Text_feed_times_symbol", true);
            c_button_feed.onClick.AddListener(_OnClickButton_feed);
        }
        protected virtual void _OnClickButton_feed()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
