/*
 * Binds the sacrifice page's prefab to typed fields and wires its three buttons. On awake it takes
 * the UIBinder on the same GameObject, resolves each named child into a field of the requested
 * component type, and then attaches the click listeners. Subclasses read the fields and override
 * the virtual handlers to add behaviour. The fields stay null until OnAwake has run, so code that
 * touches them earlier sees null.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

namespace UIBinderGenerator
{
    public class MainPageSacrificeUITplGen : Belsaro.UITemplate
    {
        /// <summary>
        /// Every lookup in OnAwake goes through this binder, so it must be assigned before any of
        /// the other fields.
        /// </summary>
        protected Belsaro.UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_do_sacrifice;
        protected UnityEngine.UI.Button c_button_speedup_ad;
        protected UnityEngine.UI.Button c_button_speedup_diamond;
        protected UnityEngine.UI.Image c_image_bg;
        protected UnityEngine.UI.Image c_image_current_soul_icon;
        protected UnityEngine.UI.Image c_image_do_sacrifice_disabled;
        protected UnityEngine.UI.Image c_image_moon;
        protected UnityEngine.UI.Image c_image_next_money_icon;
        protected UnityEngine.UI.Image c_image_next_soul_icon;
        /// <summary>
        /// Both time panels are fetched as Image even though their names say panel. The type passed
        /// to each lookup must match a component that is actually on that child, so changing the
        /// prefab's component means changing this field type and its lookup together.
        /// </summary>
        protected UnityEngine.UI.Image c_panel_time_preparing;
        protected UnityEngine.UI.Image c_panel_time_ready;
        protected UnityEngine.RectTransform c_mount_bg_effect;
        protected UnityEngine.RectTransform c_panel_bottom;
        protected UnityEngine.RectTransform c_panel_center;
        protected UnityEngine.RectTransform c_panel_circle;
        protected UnityEngine.RectTransform c_panel_info_current;
        protected UnityEngine.RectTransform c_panel_info_next;
        protected UnityEngine.RectTransform c_panel_info_next_insufficient;
        protected UnityEngine.RectTransform c_panel_info_next_sufficient;
        protected UnityEngine.RectTransform c_panel_monsters;
        protected UnityEngine.UI.Text c_text_current_multiplier;
        protected UnityEngine.UI.Text c_text_current_multiplier_label;
        protected UnityEngine.UI.Text c_text_current_soul;
        protected UnityEngine.UI.Text c_text_current_soul_label;
        protected UnityEngine.UI.Text c_text_next_money_estimated_time;
        protected UnityEngine.UI.Text c_text_next_money_estimated_time_label;
        protected UnityEngine.UI.Text c_text_next_money_need;
        protected UnityEngine.UI.Text c_text_next_money_need_label;
        protected UnityEngine.UI.Text c_text_next_soul_get;
        protected UnityEngine.UI.Text c_text_next_soul_get_label;
        protected UnityEngine.UI.Text c_text_next_soul_multiplier;
        protected UnityEngine.UI.Text c_text_next_soul_multiplier_label;
        protected UnityEngine.UI.Text c_text_time_preparing;
        protected UnityEngine.UI.Text c_text_time_preparing_label;
        protected UnityEngine.UI.Text c_text_time_ready;
        /// <summary>
        /// These ten nested binders are declared in lexical order of their names, so slot 10 comes
        /// right after slot 1. Code that wants them by slot number must map the number to the name
        /// MonsterItem_N itself rather than rely on declaration order.
        /// </summary>
        protected Belsaro.UIBinder c_monsteritem_1;
        protected Belsaro.UIBinder c_monsteritem_10;
        protected Belsaro.UIBinder c_monsteritem_2;
        protected Belsaro.UIBinder c_monsteritem_3;
        protected Belsaro.UIBinder c_monsteritem_4;
        protected Belsaro.UIBinder c_monsteritem_5;
        protected Belsaro.UIBinder c_monsteritem_6;
        protected Belsaro.UIBinder c_monsteritem_7;
        protected Belsaro.UIBinder c_monsteritem_8;
        protected Belsaro.UIBinder c_monsteritem_9;

        /// <summary>
        /// The order is base setup, then lookups, then listeners. The listeners are attached to
        /// fields that the lookup block fills, and a button still null at that point makes its
        /// AddListener line throw.
        /// </summary>
        protected override void OnAwake() {
            base.OnAwake();
            // GetComponent searches only this GameObject and not its children or parents, so the
            // UIBinder must sit on the same object as this template.
            _ui_binder = this.gameObject.GetComponent<Belsaro.UIBinder>();
            // Each string is the child's name exactly as spelled in the prefab, capitals included.
            // The field name is only a prefixed lowercase copy, so renaming a child means changing
            // the string here and not just the field.
            c_button_do_sacrifice = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_do_sacrifice");
            c_button_speedup_ad = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speedup_ad");
            c_button_speedup_diamond = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speedup_diamond");
            c_image_bg = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_bg");
            c_image_current_soul_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_current_soul_icon");
            c_image_do_sacrifice_disabled = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_do_sacrifice_disabled");
            c_image_moon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_moon");
            c_image_next_money_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_next_money_icon");
            c_image_next_soul_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_next_soul_icon");
            // The monster slots are fetched as plain UIBinder, not as any template class, so their
            // inner components are reached through these binders.
            c_monsteritem_1 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_1");
            c_monsteritem_10 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_10");
            c_monsteritem_2 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_2");
            c_monsteritem_3 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_3");
            c_monsteritem_4 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_4");
            c_monsteritem_5 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_5");
            c_monsteritem_6 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_6");
            c_monsteritem_7 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_7");
            c_monsteritem_8 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_8");
            c_monsteritem_9 = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MonsterItem_9");
            c_mount_bg_effect = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Mount_bg_effect");
            c_panel_bottom = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_bottom");
            c_panel_center = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_center");
            c_panel_circle = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_circle");
            c_panel_info_current = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_info_current");
            c_panel_info_next = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_info_next");
            c_panel_info_next_insufficient = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_info_next_insufficient");
            c_panel_info_next_sufficient = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_info_next_sufficient");
            c_panel_monsters = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_monsters");
            c_panel_time_preparing = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Panel_time_preparing");
            c_panel_time_ready = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Panel_time_ready");
            c_text_current_multiplier = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_current_multiplier");
            c_text_current_multiplier_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_current_multiplier_label");
            c_text_current_soul = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_current_soul");
            c_text_current_soul_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_current_soul_label");
            c_text_next_money_estimated_time = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_money_estimated_time");
            c_text_next_money_estimated_time_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_money_estimated_time_label");
            c_text_next_money_need = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_money_need");
            c_text_next_money_need_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_money_need_label");
            c_text_next_soul_get = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_soul_get");
            c_text_next_soul_get_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_soul_get_label");
            c_text_next_soul_multiplier = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_soul_multiplier");
            c_text_next_soul_multiplier_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_soul_multiplier_label");
            c_text_time_preparing = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_time_preparing");
            c_text_time_preparing_label = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_time_preparing_label");
            c_text_time_ready = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_time_ready");
			// AddListener appends rather than replaces. If this setup ran a second time on the
			// same buttons, each click would call its handler twice.
			c_button_speedup_diamond.onClick.AddListener(_OnClickButton_speedup_diamond);
			c_button_speedup_ad.onClick.AddListener(_OnClickButton_speedup_ad);
			c_button_do_sacrifice.onClick.AddListener(_OnClickButton_do_sacrifice);
        }

        /// <summary>
        /// An override that skips calling the base version drops the click sound, which is all this
        /// method does.
        /// </summary>
        protected virtual void _OnClickButton_speedup_diamond() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// This follows the same pattern for the ad speed-up button: sound only here, behaviour in
        /// an override.
        /// </summary>
        protected virtual void _OnClickButton_speedup_ad() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Nothing here looks at Image_do_sacrifice_disabled, so the override has to decide whether
        /// a click should go through.
        /// </summary>
        protected virtual void _OnClickButton_do_sacrifice() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
