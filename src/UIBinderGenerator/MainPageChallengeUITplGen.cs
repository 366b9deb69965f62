/*
 * Binds the challenge page template's widgets through the UIBinder on the same GameObject. These
 * are three buttons, background and header images, a RectMask2D, three panel transforms, two
 * scroll views, five texts, a toggle group and three effect transforms. OnAwake runs the base
 * setup, fetches the binder, resolves all twenty-one fields, and then attaches three click
 * listeners and two scroll listeners. The click handlers only play the click sound and the scroll
 * handlers are empty, so all page behaviour comes from subclass overrides.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class MainPageChallengeUITplGen : UITemplate
    {
        protected UIBinder _ui_binder;
        protected Button c_button_choose_left;
        protected Button c_button_choose_right;
        protected Button c_button_start_breakthrough;
        protected Image c_image_bg;
        /// <summary>
        /// This disabled-state image is a separate field from c_button_start_breakthrough. Showing
        /// or hiding it is left to a subclass, since nothing here ties it to the button's
        /// interactable state.
        /// </summary>
        protected Image c_image_start_breakthrough_disabled;
        protected Image c_panel_top;
        /// <summary>
        /// The mask is held as its RectMask2D component, which clips child graphics to its
        /// rectangle. Code that changes what is shown under the mask reaches it through this field.
        /// </summary>
        protected RectMask2D c_mask_breakthrouth;
        protected RectTransform c_panel_bottom;
        protected RectTransform c_panel_center;
        protected RectTransform c_panel_center_content;
        protected ScrollRect c_scrollview_monster_nebula;
        protected ScrollRect c_scrollview_monster_selector;
        protected Text c_text_break_tips;
        protected Text c_text_breakthrough_buff;
        protected Text c_text_breakthrough_buff_effect;
        protected Text c_text_breakthrough_intro;
        protected Text c_text_breakthrough_name;
        protected ToggleGroup c_togglegroup_monster_selector;
        /// <summary>
        /// These three effect objects are held as plain Transforms because only their placement or
        /// active state can be reached through them here. No graphic component is fetched for them.
        /// </summary>
        protected Transform c_liuguang_2;
        protected Transform c_liuguang2_add;
        protected Transform c_qianghuaanniu_effect;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_choose_left = _ui_binder.GetUIComponent<Button>("Button_choose_left", true);
            c_button_choose_right = _ui_binder.GetUIComponent<Button>("Button_choose_right", true);
            c_button_start_breakthrough = _ui_binder.GetUIComponent<Button>("Button_start_breakthrough", true);
            c_image_bg = _ui_binder.GetUIComponent<Image>("Image_bg", true);
            c_image_start_breakthrough_disabled = _ui_binder.GetUIComponent<Image>("Image_start_breakthrough_disabled", true);
            // The keys keep the exact spelling and case shown, such as "liuguang_2",
            // "liuguang2_add" and "qianghuaanniu_Effect". Field names are lower-cased
            // independently, so renaming a field does not change the key it reads.
            c_liuguang_2 = _ui_binder.GetUIComponent<Transform>("liuguang_2", true);
            c_liuguang2_add = _ui_binder.GetUIComponent<Transform>("liuguang2_add", true);
            c_mask_breakthrouth = _ui_binder.GetUIComponent<RectMask2D>("Mask_breakthrouth", true);
            c_panel_bottom = _ui_binder.GetUIComponent<RectTransform>("Panel_bottom", true);
            c_panel_center = _ui_binder.GetUIComponent<RectTransform>("Panel_center", true);
            c_panel_center_content = _ui_binder.GetUIComponent<RectTransform>("Panel_center_content", true);
            c_panel_top = _ui_binder.GetUIComponent<Image>("Panel_top", true);
            c_qianghuaanniu_effect = _ui_binder.GetUIComponent<Transform>("qianghuaanniu_Effect", true);
            c_scrollview_monster_nebula = _ui_binder.GetUIComponent<ScrollRect>("ScrollView_monster_nebula", true);
            // The key here uses "Scrollview" with a lower-case v, while the nebula key above uses
            // "ScrollView". Each string has to match its binder entry exactly as written.
            c_scrollview_monster_selector = _ui_binder.GetUIComponent<ScrollRect>("Scrollview_monster_selector", true);
            c_text_break_tips = _ui_binder.GetUIComponent<Text>("Text_break_tips", true);
            c_text_breakthrough_buff = _ui_binder.GetUIComponent<Text>("Text_breakthrough_buff", true);
            // The key is "Text_Breakthrough_Buff_Effect" with capitals, unlike its neighbours. The
            // field name is lower-cased anyway.
            c_text_breakthrough_buff_effect = _ui_binder.GetUIComponent<Text>("Text_Breakthrough_Buff_Effect", true);
            c_text_breakthrough_intro = _ui_binder.GetUIComponent<Text>("Text_breakthrough_intro", true);
            c_text_breakthrough_name = _ui_binder.GetUIComponent<Text>("Text_breakthrough_name", true);
            c_togglegroup_monster_selector = _ui_binder.GetUIComponent<ToggleGroup>("ToggleGroup_monster_selector", true);
            c_button_choose_left.onClick.AddListener(_OnClickButton_choose_left);
            c_button_choose_right.onClick.AddListener(_OnClickButton_choose_right);
            c_button_start_breakthrough.onClick.AddListener(_OnClickButton_start_breakthrough);
            // Each scroll view gets its own wrapper, which forwards the normalized position that
            // ScrollRect.onValueChanged provides. The two handlers can then react to different
            // lists.
            c_scrollview_monster_selector.onValueChanged.AddListener(delegate (Vector2 vec_scale) { _OnChangeScrollview_monster_selector(vec_scale); });
            c_scrollview_monster_nebula.onValueChanged.AddListener(delegate (Vector2 vec_scale) { _OnChangeScrollView_monster_nebula(vec_scale); });
        }
        /// <summary>
        /// The left and right buttons each have their own handler, so a subclass can step the
        /// selection in either direction without checking which button fired.
        /// </summary>
        protected virtual void _OnClickButton_choose_left()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        protected virtual void _OnClickButton_choose_right()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        /// <summary>
        /// Overriding this handler is where starting the challenge would go. Without the base call,
        /// the click sound is skipped.
        /// </summary>
        protected virtual void _OnClickButton_start_breakthrough()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
        /// <summary>
        /// The body is empty, so scrolling the selector does nothing by default. It is raised on
        /// every position change while the list moves.
        /// </summary>
        protected virtual void _OnChangeScrollview_monster_selector(Vector2 vec_scale)
        {
        }
        protected virtual void _OnChangeScrollView_monster_nebula(Vector2 vec_scale)
        {
        }
    }
}
