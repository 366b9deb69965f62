/*
 * Binds the challenge dialog's close button, two info texts, two panels and ten monster slots
 * through this GameObject's UIBinder, then wires the close button. OnAwake runs the base setup,
 * fetches the binder, resolves every field by its key, and attaches the listener last, once
 * c_button_close is set. The close handler only plays the click sound, so any actual closing comes
 * from a subclass override.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class EntireChallengeUIDialogGen : UIDialog
    {
        protected UIBinder _ui_binder;
        protected Button c_button_close;
        /// <summary>
        /// Although the name says panel, this field is typed as the panel's Image, and the
        /// GetUIComponent type argument below must stay the same as this type.
        /// </summary>
        protected Image c_panel_monster_info;
        protected RectTransform c_panel_challenge_info;
        protected Text c_text_challenge_buff_info;
        protected Text c_text_challenge_info;
        /// <summary>
        /// Each slot is fetched as a UIBinder rather than a single widget, so its own children can
        /// be looked up through that slot's binder. There is one field per slot, from 1 to 10.
        /// </summary>
        protected UIBinder c_monster_info_1;
        protected UIBinder c_monster_info_10;
        protected UIBinder c_monster_info_2;
        protected UIBinder c_monster_info_3;
        protected UIBinder c_monster_info_4;
        protected UIBinder c_monster_info_5;
        protected UIBinder c_monster_info_6;
        protected UIBinder c_monster_info_7;
        protected UIBinder c_monster_info_8;
        protected UIBinder c_monster_info_9;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_button_close = _ui_binder.GetUIComponent<Button>("Button_close", true);
            // The lookups follow the string order of the keys. monster_info_10 sorts between
            // monster_info_1 and monster_info_2 because the characters compare one by one: after
            // "1", "0" is lower than "2".
            c_monster_info_1 = _ui_binder.GetUIComponent<UIBinder>("monster_info_1", true);
            c_monster_info_10 = _ui_binder.GetUIComponent<UIBinder>("monster_info_10", true);
            c_monster_info_2 = _ui_binder.GetUIComponent<UIBinder>("monster_info_2", true);
            c_monster_info_3 = _ui_binder.GetUIComponent<UIBinder>("monster_info_3", true);
            c_monster_info_4 = _ui_binder.GetUIComponent<UIBinder>("monster_info_4", true);
            c_monster_info_5 = _ui_binder.GetUIComponent<UIBinder>("monster_info_5", true);
            c_monster_info_6 = _ui_binder.GetUIComponent<UIBinder>("monster_info_6", true);
            c_monster_info_7 = _ui_binder.GetUIComponent<UIBinder>("monster_info_7", true);
            c_monster_info_8 = _ui_binder.GetUIComponent<UIBinder>("monster_info_8", true);
            c_monster_info_9 = _ui_binder.GetUIComponent<UIBinder>("monster_info_9", true);
            c_panel_challenge_info = _ui_binder.GetUIComponent<RectTransform>("Panel_challenge_info", true);
            c_panel_monster_info = _ui_binder.GetUIComponent<Image>("Panel_monster_info", true);
            c_text_challenge_buff_info = _ui_binder.GetUIComponent<Text>("Text_challenge_buff_info", true);
            c_text_challenge_info = _ui_binder.GetUIComponent<Text>("Text_challenge_info", true);
            c_button_close.onClick.AddListener(_OnClickButton_close);
        }
        protected virtual void _OnClickButton_close()
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("click_btn.mp3", false, 1f, 0f, null, null, 0f);
        }
    }
}
