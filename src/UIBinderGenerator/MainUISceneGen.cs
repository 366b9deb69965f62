/*
 * Binds the main scene prefab: the three canvases, the top bar with coin, diamond and user data,
 * the page and tab binders, the side-menu binders and five top-level buttons. OnAwake takes the
 * UIBinder on the same GameObject, resolves every named child into a typed field, and then
 * attaches a click listener to each button. Subclasses fill in the values and override the virtual
 * click handlers, and each base handler only plays the shared click sound. Unlike the page
 * templates, this class derives from UIScene.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

namespace UIBinderGenerator
{
    public class MainUISceneGen : Belsaro.UIScene
    {
        protected Belsaro.UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_diamond;
        protected UnityEngine.UI.Button c_button_score_info;
        protected UnityEngine.UI.Button c_button_settings;
        protected UnityEngine.UI.Button c_button_test;
        protected UnityEngine.UI.Button c_button_user_portrait;
        protected UnityEngine.Canvas c_bottom_view;
        protected UnityEngine.Canvas c_subtop_view;
        protected UnityEngine.Canvas c_top_view;
        protected UnityEngine.UI.HorizontalLayoutGroup c_panel_subtop_right_menu;
        protected UnityEngine.UI.Image c_image_background;
        protected UnityEngine.UI.Image c_image_blue_gradient;
        protected UnityEngine.UI.Image c_image_coin_icon;
        protected UnityEngine.UI.Image c_image_main_zhandouli;
        protected UnityEngine.UI.Image c_image_user_portrait;
        protected UnityEngine.UI.Image c_panel_score;
        protected UnityEngine.RectTransform c_content_view;
        protected UnityEngine.RectTransform c_effect_view;
        protected UnityEngine.RectTransform c_panel_coin;
        protected UnityEngine.RectTransform c_panel_diamond;
        protected UnityEngine.RectTransform c_panel_output;
        protected UnityEngine.RectTransform c_panel_subtop_left_menu;
        protected UnityEngine.UI.Text c_text_coin_num;
        protected UnityEngine.UI.Text c_text_diamond_num;
        protected UnityEngine.UI.Text c_text_total_output;
        protected UnityEngine.UI.Text c_text_user_combat_eff;
        protected UnityEngine.UI.Text c_text_user_level;
        protected UnityEngine.UI.Text c_text_user_name;
        /// <summary>
        /// This child carries the ToggleGroup component itself. Which toggles belong to the group
        /// is set on each toggle, not here.
        /// </summary>
        protected UnityEngine.UI.ToggleGroup c_panel_bottom_menu;
        /// <summary>
        /// Pages and tabs are separate binders, five of each. Their names do not match one to one
        /// (MainTab_monsters but MainPage_monster), so code that pairs a tab with its page by name
        /// has to allow for that.
        /// </summary>
        protected Belsaro.UIBinder c_mainpage_badge;
        protected Belsaro.UIBinder c_mainpage_challenge;
        protected Belsaro.UIBinder c_mainpage_monster;
        protected Belsaro.UIBinder c_mainpage_sacrifice;
        protected Belsaro.UIBinder c_mainpage_tech;
        protected Belsaro.UIBinder c_maintab_badge;
        protected Belsaro.UIBinder c_maintab_challenge;
        protected Belsaro.UIBinder c_maintab_monsters;
        protected Belsaro.UIBinder c_maintab_sacrifice;
        protected Belsaro.UIBinder c_maintab_tech;
        /// <summary>
        /// Each side-menu entry is its own nested binder, so any button inside it is not wired by
        /// this class.
        /// </summary>
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_double;
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_entirechallenge;
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_mail;
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_match;
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_parcel;
        protected Belsaro.UIBinder c_sidemenubuttonuitpl_shop;
        protected Belsaro.UIBinder c_ui_feeder;

        protected override void OnAwake() {
            base.OnAwake();
            // GetComponent searches only this GameObject, so the UIBinder must sit on the same
            // object as this scene component.
            _ui_binder = this.gameObject.GetComponent<Belsaro.UIBinder>();
            c_bottom_view = _ui_binder.GetUIComponent<UnityEngine.Canvas>("Bottom_view");
            c_button_diamond = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_diamond");
            c_button_score_info = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_score_info");
            c_button_settings = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_settings");
            c_button_test = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_test");
            c_button_user_portrait = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_user_portrait");
            c_content_view = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Content_view");
            c_effect_view = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Effect_view");
            c_image_background = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_background");
            c_image_blue_gradient = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_blue_gradient");
            c_image_coin_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_coin_icon");
            c_image_main_zhandouli = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_main_zhandouli");
            c_image_user_portrait = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_user_portrait");
            c_mainpage_badge = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainPage_badge");
            c_mainpage_challenge = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainPage_challenge");
            c_mainpage_monster = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainPage_monster");
            c_mainpage_sacrifice = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainPage_sacrifice");
            c_mainpage_tech = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainPage_tech");
            c_maintab_badge = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainTab_badge");
            c_maintab_challenge = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainTab_challenge");
            c_maintab_monsters = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainTab_monsters");
            c_maintab_sacrifice = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainTab_sacrifice");
            c_maintab_tech = _ui_binder.GetUIComponent<Belsaro.UIBinder>("MainTab_tech");
            c_panel_bottom_menu = _ui_binder.GetUIComponent<UnityEngine.UI.ToggleGroup>("Panel_bottom_menu");
            c_panel_coin = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_coin");
            c_panel_diamond = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_diamond");
            c_panel_output = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_output");
            c_panel_score = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Panel_score");
            c_panel_subtop_left_menu = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_subtop_left_menu");
            // The right menu is fetched as HorizontalLayoutGroup while the left menu is fetched as
            // RectTransform. The type in each lookup must match a component that is really on that
            // child.
            c_panel_subtop_right_menu = _ui_binder.GetUIComponent<UnityEngine.UI.HorizontalLayoutGroup>("Panel_subtop_right_menu");
            c_sidemenubuttonuitpl_double = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_double");
            c_sidemenubuttonuitpl_entirechallenge = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_entirechallenge");
            c_sidemenubuttonuitpl_mail = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_mail");
            c_sidemenubuttonuitpl_match = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_match");
            c_sidemenubuttonuitpl_parcel = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_parcel");
            c_sidemenubuttonuitpl_shop = _ui_binder.GetUIComponent<Belsaro.UIBinder>("SideMenuButtonUITpl_shop");
            c_subtop_view = _ui_binder.GetUIComponent<UnityEngine.Canvas>("Subtop_view");
            c_text_coin_num = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_coin_num");
            c_text_diamond_num = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_diamond_num");
            c_text_total_output = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_total_output");
            c_text_user_combat_eff = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_user_combat_eff");
            c_text_user_level = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_user_level");
            c_text_user_name = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_user_name");
            c_top_view = _ui_binder.GetUIComponent<UnityEngine.Canvas>("Top_view");
            c_ui_feeder = _ui_binder.GetUIComponent<Belsaro.UIBinder>("UI_feeder");
			// Listeners are added in this order, and each one reads a field filled above. For
			// example, if Button_settings came back null, portrait and diamond would already be
			// wired, the settings line would throw, and score_info and test would never get
			// listeners.
			c_button_user_portrait.onClick.AddListener(_OnClickButton_user_portrait);
			c_button_diamond.onClick.AddListener(_OnClickButton_diamond);
			c_button_settings.onClick.AddListener(_OnClickButton_settings);
			c_button_score_info.onClick.AddListener(_OnClickButton_score_info);
			c_button_test.onClick.AddListener(_OnClickButton_test);
		}

        /// <summary>
        /// Each handler is virtual. An override that does not call the base version loses the click
        /// sound, which is the only thing these base versions do.
        /// </summary>
        protected virtual void _OnClickButton_user_portrait() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_diamond() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_settings() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        protected virtual void _OnClickButton_score_info() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
        /// <summary>
        /// Button_test is wired unconditionally, just like the other buttons, so it always plays
        /// the sound and reaches any override.
        /// </summary>
        protected virtual void _OnClickButton_test() {
			Belsaro.AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
