/*
 * Binds a monster item view to the named child components that a UIBinder on the same GameObject
 * exposes, and gives each button a click handler that plays the shared click sound. OnAwake runs
 * the base setup, fetches the binder, fills every protected field by string key and component
 * type, then attaches the handlers. The fields are only filled here, and nothing in this class
 * reads them afterwards. The virtual handlers are the points a subclass overrides to add behaviour
 * to a click.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class MonsterItemUITplGen : UITemplate
    {
        /// <summary>
        /// Assigned once in OnAwake and used for every lookup after it, so it must be set before
        /// any c_ field is filled.
        /// </summary>
        protected  UIBinder _ui_binder;

        /// <summary>
        /// Every Button field here, including c_panel_progress_weight, receives one click listener
        /// at the end of OnAwake.
        /// </summary>
        protected Button c_button_ad_unlock;
        protected Button c_button_feed;
        protected Button c_button_field_monster_touch_listener;
        protected Button c_button_fold_expand;
        protected Button c_button_progress_weight;
        protected Button c_button_unlock;
        /// <summary>
        /// Named as a panel but typed Button and fetched as a Button under "Panel_progress_weight",
        /// which is what lets OnAwake attach _OnClickPanel_progress_weight to it.
        /// </summary>
        protected Button c_panel_progress_weight;
        protected HorizontalLayoutGroup c_panel_btn_feed_price;
        protected HorizontalLayoutGroup c_panel_btn_unlock_price;
        protected Image c_image_bar_bg_locked;
        protected Image c_image_bar_bg_unlocked;
        protected Image c_image_btn_feed_disabled;
        protected Image c_image_btn_feed_price_coin;
        protected Image c_image_btn_unlock_disabled;
        protected Image c_image_btn_unlock_price_coin;
        protected Image c_image_field_bg;
        protected Image c_image_monster_locked_mark;
        protected Image c_image_monster_portrait_bg_frame_locked;
        protected Image c_image_monster_portrait_bg_frame_unlocked;
        protected Image c_image_monster_portrait_bg_locked;
        protected Image c_image_monster_portrait_bg_unlocked;
        protected Image c_image_monster_portrait_locked;
        protected Image c_image_monster_portrait_unlocked;
        protected Image c_image_name_bg_locked;
        protected Image c_image_name_bg_unlocked;
        protected Image c_image_progress_fill_output;
        protected Image c_image_progress_fill_output_anim;
        protected Image c_image_progress_fill_weight;
        /// <summary>
        /// These two are requested as RawImage rather than Image, so in UnityEngine.UI terms they
        /// show a Texture rather than a Sprite.
        /// </summary>
        protected RawImage c_rawimage_field_monster;
        protected RawImage c_rawimage_field_monster_2d;
        /// <summary>
        /// Fetched as RectMask2D, so this field holds the clipping component of "Panel_field", not
        /// its RectTransform.
        /// </summary>
        protected RectMask2D c_panel_field;
        /// <summary>
        /// Nodes fetched only as RectTransform: this class gets their layout transform and no
        /// graphic or input component from them.
        /// </summary>
        protected RectTransform c_effect_unlock_desc;
        protected RectTransform c_effect_unlock_panel;
        protected RectTransform c_node_progress_effect;
        protected RectTransform c_panel_bar;
        protected RectTransform c_panel_locked;
        protected RectTransform c_panel_progress_output;
        protected RectTransform c_panel_unlocked;
        protected Text c_text_btn_feed_price;
        protected Text c_text_btn_feed_times;
        protected Text c_text_btn_unlock;
        protected Text c_text_btn_unlock_price;
        protected Text c_text_monster_desc;
        protected Text c_text_monster_name;
        protected Text c_text_monster_weight;
        protected Text c_text_output_countdown;
        protected Text c_text_output_speed;

        /// <summary>
        /// base.OnAwake() runs first so the base class finishes its own setup before any lookup.
        /// All c_ fields keep their default null until this method assigns them, so a subclass
        /// override must call it before touching any of them.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
            // GetComponent searches this GameObject only, not its parents or children, so every
            // lookup below depends on a UIBinder being attached to this same object.
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			// Each lookup pairs a literal key with a component type, and the two together are the
 			// only link between a field and its node. Renaming a node or changing the component on
 			// it means changing the matching call here. The second argument is true in every call
 			// in this class.
 			c_button_ad_unlock = _ui_binder.GetUIComponent<Button>("Button_ad_unlock", true);
 			c_button_feed = _ui_binder.GetUIComponent<Button>("Button_feed", true);
 			c_button_field_monster_touch_listener = _ui_binder.GetUIComponent<Button>("Button_field_monster_touch_listener", true);
 			c_button_fold_expand = _ui_binder.GetUIComponent<Button>("Button_fold_expand", true);
 			c_button_progress_weight = _ui_binder.GetUIComponent<Button>("Button_progress_weight", true);
 			c_button_unlock = _ui_binder.GetUIComponent<Button>("Button_unlock", true);
 			c_effect_unlock_desc = _ui_binder.GetUIComponent<RectTransform>("Effect_unlock_desc", true);
 			c_effect_unlock_panel = _ui_binder.GetUIComponent<RectTransform>("Effect_unlock_panel", true);
 			c_image_bar_bg_locked = _ui_binder.GetUIComponent<Image>("Image_bar_bg_locked", true);
 			c_image_bar_bg_unlocked = _ui_binder.GetUIComponent<Image>("Image_bar_bg_unlocked", true);
 			c_image_btn_feed_disabled = _ui_binder.GetUIComponent<Image>("Image_btn_feed_disabled", true);
 			c_image_btn_feed_price_coin = _ui_binder.GetUIComponent<Image>("Image_btn_feed_price_coin", true);
 			c_image_btn_unlock_disabled = _ui_binder.GetUIComponent<Image>("Image_btn_unlock_disabled", true);
 			c_image_btn_unlock_price_coin = _ui_binder.GetUIComponent<Image>("Image_btn_unlock_price_coin", true);
 			c_image_field_bg = _ui_binder.GetUIComponent<Image>("Image_field_bg", true);
 			c_image_monster_locked_mark = _ui_binder.GetUIComponent<Image>("Image_monster_locked_mark", true);
 			c_image_monster_portrait_bg_frame_locked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_bg_frame_locked", true);
 			c_image_monster_portrait_bg_frame_unlocked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_bg_frame_unlocked", true);
 			c_image_monster_portrait_bg_locked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_bg_locked", true);
 			c_image_monster_portrait_bg_unlocked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_bg_unlocked", true);
 			c_image_monster_portrait_locked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_locked", true);
 			c_image_monster_portrait_unlocked = _ui_binder.GetUIComponent<Image>("Image_monster_portrait_unlocked", true);
 			c_image_name_bg_locked = _ui_binder.GetUIComponent<Image>("Image_name_bg_locked", true);
 			c_image_name_bg_unlocked = _ui_binder.GetUIComponent<Image>("Image_name_bg_unlocked", true);
 			c_image_progress_fill_output = _ui_binder.GetUIComponent<Image>("Image_progress_fill_output", true);
 			c_image_progress_fill_output_anim = _ui_binder.GetUIComponent<Image>("Image_progress_fill_output_anim", true);
 			c_image_progress_fill_weight = _ui_binder.GetUIComponent<Image>("Image_progress_fill_weight", true);
 			c_node_progress_effect = _ui_binder.GetUIComponent<RectTransform>("Node_Progress_Effect", true);
 			c_panel_bar = _ui_binder.GetUIComponent<RectTransform>("Panel_bar", true);
 			c_panel_btn_feed_price = _ui_binder.GetUIComponent<HorizontalLayoutGroup>("Panel_btn_feed_price", true);
 			c_panel_btn_unlock_price = _ui_binder.GetUIComponent<HorizontalLayoutGroup>("Panel_btn_unlock_price", true);
 			c_panel_field = _ui_binder.GetUIComponent<RectMask2D>("Panel_field", true);
 			c_panel_locked = _ui_binder.GetUIComponent<RectTransform>("Panel_locked", true);
 			c_panel_progress_output = _ui_binder.GetUIComponent<RectTransform>("Panel_progress_output", true);
 			// Requested as Button to match the field's declared type. This is the component the
 			// _OnClickPanel_progress_weight listener below attaches to.
 			c_panel_progress_weight = _ui_binder.GetUIComponent<Button>("Panel_progress_weight", true);
 			c_panel_unlocked = _ui_binder.GetUIComponent<RectTransform>("Panel_unlocked", true);
 			c_rawimage_field_monster = _ui_binder.GetUIComponent<RawImage>("RawImage_field_monster", true);
 			c_rawimage_field_monster_2d = _ui_binder.GetUIComponent<RawImage>("RawImage_field_monster_2d", true);
 			c_text_btn_feed_price = _ui_binder.GetUIComponent<Text>("Text_btn_feed_price", true);
 			c_text_btn_feed_times = _ui_binder.GetUIComponent<Text>("Text_btn_feed_times", true);
 			c_text_btn_unlock = _ui_binder.GetUIComponent<Text>("Text_btn_unlock", true);
 			c_text_btn_unlock_price = _ui_binder.GetUIComponent<Text>("Text_btn_unlock_price", true);
 			c_text_monster_desc = _ui_binder.GetUIComponent<Text>("Text_monster_desc", true);
 			c_text_monster_name = _ui_binder.GetUIComponent<Text>("Text_monster_name", true);
 			c_text_monster_weight = _ui_binder.GetUIComponent<Text>("Text_monster_weight", true);
 			c_text_output_countdown = _ui_binder.GetUIComponent<Text>("Text_output_countdown", true);
 			c_text_output_speed = _ui_binder.GetUIComponent<Text>("Text_output_speed", true);

            // Listeners are attached only after all lookups, so each field already holds its
            // lookup result when it is dereferenced. The method groups bind to this instance with
            // virtual dispatch, so a subclass override of a handler is what runs on click.
            // AddListener appends, so each run of OnAwake adds one more listener per button.
            c_button_field_monster_touch_listener.onClick.AddListener(_OnClickButton_field_monster_touch_listener);
            c_panel_progress_weight.onClick.AddListener(_OnClickPanel_progress_weight);
            c_button_feed.onClick.AddListener(_OnClickButton_feed);
            c_button_unlock.onClick.AddListener(_OnClickButton_unlock);
            c_button_ad_unlock.onClick.AddListener(_OnClickButton_ad_unlock);
            c_button_fold_expand.onClick.AddListener(_OnClickButton_fold_expand);
            c_button_progress_weight.onClick.AddListener(_OnClickButton_progress_weight);
        }

        //button onclick
        protected virtual void _OnClickButton_field_monster_touch_listener()
        {
           // Default body shared by every handler in this class: it only asks the AudioManager
           // singleton to play "click_btn.mp3". An override that does not call the base handler
           // drops the sound.
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Attached to c_panel_progress_weight. It is separate from _OnClickButton_progress_weight,
        /// which is attached to c_button_progress_weight. Both only play the click sound unless
        /// overridden.
        /// </summary>
        protected virtual void _OnClickPanel_progress_weight()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Attached to c_button_feed. The feed price text and coin image fields are not touched
        /// here, so any update to them on click belongs in an override.
        /// </summary>
        protected virtual void _OnClickButton_feed()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Attached to c_button_unlock. It is independent of _OnClickButton_ad_unlock, and each
        /// button has only its own listener.
        /// </summary>
        protected virtual void _OnClickButton_unlock()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_ad_unlock()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Attached to c_button_fold_expand. It holds no state, so calling it twice just plays the
        /// sound twice.
        /// </summary>
        protected virtual void _OnClickButton_fold_expand()
        {
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_progress_weight()
        {
           // Attached to c_button_progress_weight. Like the other handlers it reads no field, so a
           // subclass may also call it directly to reproduce the click sound.
           SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3");
        }
    }
}
