/*
 * Collects a larger dialog's widgets through the UIBinder on wake: eleven buttons, five images,
 * eight RectTransforms and seventeen texts. It then wires each of the eleven buttons to its own
 * virtual handler. Every handler body is empty and, unlike the sibling dialogs, plays no click
 * sound, so a click has no effect until a subclass overrides it. Nothing here writes a text or
 * toggles a panel; those fields are handles for subclass code, and they are only usable after
 * OnAwake has run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class SacrificeUIDialogGen : UIDialog
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        /// <summary>
        /// Each field name is its binder key lowercased with c\_ in front; for example, key
        /// "Button_confirm_confirmAd" gives c_button_confirm_confirmad.
        /// </summary>
        protected UnityEngine.UI.Button c_button_close;
        protected UnityEngine.UI.Button c_button_confirm_close;
        protected UnityEngine.UI.Button c_button_confirm_confirmad;
        protected UnityEngine.UI.Button c_button_confirm_nonok;
        protected UnityEngine.UI.Button c_button_confirm_ok;
        protected UnityEngine.UI.Button c_button_open_heavenbtn;
        protected UnityEngine.UI.Button c_button_speed_close;
        protected UnityEngine.UI.Button c_button_speed_nonok;
        protected UnityEngine.UI.Button c_button_speed_ok;
        protected UnityEngine.UI.Button c_button_speedadbtn;
        protected UnityEngine.UI.Button c_button_speedbtn;
        protected UnityEngine.UI.Image c_image_money_not_ok;
        protected UnityEngine.UI.Image c_image_money_ok;
        protected UnityEngine.UI.Image c_image_time_not_ok;
        protected UnityEngine.UI.Image c_image_time_ok;
        /// <summary>
        /// Unlike the other panel fields, this one is typed Image, so the object under key
        /// "Panel_uinode" must carry an Image for its lookup to return one.
        /// </summary>
        protected UnityEngine.UI.Image c_panel_uinode;
        /// <summary>
        /// Every object inside a Canvas has a RectTransform, so these lookups need no particular
        /// widget on the target object.
        /// </summary>
        protected UnityEngine.RectTransform c_panel_confirm_free;
        protected UnityEngine.RectTransform c_panel_confirm_not_free;
        protected UnityEngine.RectTransform c_panel_confirmnode;
        protected UnityEngine.RectTransform c_panel_locknode;
        protected UnityEngine.RectTransform c_panel_money_enough;
        protected UnityEngine.RectTransform c_panel_money_not_enough;
        protected UnityEngine.RectTransform c_panel_opennode;
        protected UnityEngine.RectTransform c_panel_speednode;
        /// <summary>
        /// None of these texts is written here; they show whatever the prefab holds until subclass
        /// code sets them.
        /// </summary>
        protected UnityEngine.UI.Text c_text_cur_output;
        protected UnityEngine.UI.Text c_text_cur_output_value2;
        protected UnityEngine.UI.Text c_text_cur_output1;
        protected UnityEngine.UI.Text c_text_curbufftf;
        protected UnityEngine.UI.Text c_text_cureggvaluetf;
        protected UnityEngine.UI.Text c_text_money;
        protected UnityEngine.UI.Text c_text_money_need;
        protected UnityEngine.UI.Text c_text_money_need_value;
        protected UnityEngine.UI.Text c_text_money_title;
        protected UnityEngine.UI.Text c_text_next_heaven_intro;
        protected UnityEngine.UI.Text c_text_next_heaven_value;
        protected UnityEngine.UI.Text c_text_next_heaven_value_key;
        protected UnityEngine.UI.Text c_text_nextbufftf;
        protected UnityEngine.UI.Text c_text_nexteggvaluetf;
        protected UnityEngine.UI.Text c_text_speed_cost;
        protected UnityEngine.UI.Text c_text_time;
        protected UnityEngine.UI.Text c_text_time_title;
        protected override void OnAwake()
        {
            // An override replaces the base method, so without this call UIDialog's own OnAwake
            // work would not run.
            base.OnAwake();
            // If the GameObject has no UIBinder this is null, and the first lookup below throws.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            // All lookups finish before any listener is added, so every field is assigned before
            // the first handler is hooked up.
            c_button_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_close",true);
            c_button_confirm_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_confirm_close",true);
            // The binder matches this mixed-case string key, not the all-lowercase field name.
            c_button_confirm_confirmad = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_confirm_confirmAd",true);
            c_button_confirm_nonok = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_confirm_nonOk",true);
            c_button_confirm_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_confirm_ok",true);
            c_button_open_heavenbtn = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_open_heavenBtn",true);
            c_button_speed_close = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speed_close",true);
            c_button_speed_nonok = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speed_nonOk",true);
            c_button_speed_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speed_ok",true);
            c_button_speedadbtn = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speedAdBtn",true);
            c_button_speedbtn = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_speedBtn",true);
            c_image_money_not_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_money_not_ok",true);
            c_image_money_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_money_ok",true);
            c_image_time_not_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_time_not_ok",true);
            c_image_time_ok = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_time_ok",true);
            c_panel_confirm_free = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_confirm_free",true);
            c_panel_confirm_not_free = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_confirm_not_free",true);
            c_panel_confirmnode = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_confirmNode",true);
            c_panel_locknode = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_lockNode",true);
            c_panel_money_enough = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_money_enough",true);
            c_panel_money_not_enough = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_money_not_enough",true);
            c_panel_opennode = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_opennode",true);
            c_panel_speednode = _ui_binder.GetUIComponent<UnityEngine.RectTransform>("Panel_speedNode",true);
            // The generic argument here is Image, matching the field's type rather than the
            // RectTransform used for the other Panel\_ keys.
            c_panel_uinode = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Panel_uinode",true);
            c_text_cur_output = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_cur_output",true);
            c_text_cur_output_value2 = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_cur_output_value2",true);
            c_text_cur_output1 = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_cur_output1",true);
            c_text_curbufftf = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_curBuffTF",true);
            c_text_cureggvaluetf = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_curEggValueTF",true);
            c_text_money = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_money",true);
            c_text_money_need = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_money_need",true);
            c_text_money_need_value = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_money_need_value",true);
            c_text_money_title = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_money_title",true);
            c_text_next_heaven_intro = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_heaven_intro",true);
            c_text_next_heaven_value = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_heaven_value",true);
            c_text_next_heaven_value_key = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_next_heaven_value_key",true);
            c_text_nextbufftf = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_nextBuffTF",true);
            c_text_nexteggvaluetf = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_nextEggValueTF",true);
            c_text_speed_cost = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_speed_cost",true);
            c_text_time = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_time",true);
            c_text_time_title = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_time_title",true);
            // Listeners are added only here, once per OnAwake. Each delegate targets a virtual
            // method, so a subclass override receives the click.
            c_button_open_heavenbtn.onClick.AddListener(_OnClickButton_open_heavenBtn);
            c_button_speedbtn.onClick.AddListener(_OnClickButton_speedBtn);
            c_button_speedadbtn.onClick.AddListener(_OnClickButton_speedAdBtn);
            c_button_close.onClick.AddListener(_OnClickButton_close);
            c_button_confirm_close.onClick.AddListener(_OnClickButton_confirm_close);
            c_button_confirm_ok.onClick.AddListener(_OnClickButton_confirm_ok);
            c_button_confirm_nonok.onClick.AddListener(_OnClickButton_confirm_nonOk);
            c_button_confirm_confirmad.onClick.AddListener(_OnClickButton_confirm_confirmAd);
            c_button_speed_close.onClick.AddListener(_OnClickButton_speed_close);
            c_button_speed_nonok.onClick.AddListener(_OnClickButton_speed_nonOk);
            c_button_speed_ok.onClick.AddListener(_OnClickButton_speed_ok);
        }

        /// <summary>
        /// Empty body. An override acts on the Button_open_heavenBtn click and has no base
        /// behaviour to keep.
        /// </summary>
        protected virtual void _OnClickButton_open_heavenBtn()
        {
        }

        /// <summary>
        /// Button_speedBtn and Button_speedAdBtn go to separate handlers, so each needs its own
        /// override.
        /// </summary>
        protected virtual void _OnClickButton_speedBtn()
        {
        }

        protected virtual void _OnClickButton_speedAdBtn()
        {
        }

        /// <summary>
        /// Button_close, Button_confirm_close and Button_speed_close each have their own handler;
        /// overriding this one leaves the other two without effect.
        /// </summary>
        protected virtual void _OnClickButton_close()
        {
        }

        protected virtual void _OnClickButton_confirm_close()
        {
        }

        /// <summary>
        /// Button_confirm_ok and Button_confirm_nonOk are wired apart, so an override of one does
        /// not change what the other does.
        /// </summary>
        protected virtual void _OnClickButton_confirm_ok()
        {
        }

        protected virtual void _OnClickButton_confirm_nonOk()
        {
        }

        /// <summary>
        /// Receives the click of key "Button_confirm_confirmAd"; the field holding that button is
        /// c_button_confirm_confirmad.
        /// </summary>
        protected virtual void _OnClickButton_confirm_confirmAd()
        {
        }

        protected virtual void _OnClickButton_speed_close()
        {
        }

        /// <summary>
        /// Button_speed_nonOk and Button_speed_ok are likewise separate, each reaching only its own
        /// override.
        /// </summary>
        protected virtual void _OnClickButton_speed_nonOk()
        {
        }

        /// <summary>
        /// Last of the eleven handlers hooked up in OnAwake, and as empty as the rest.
        /// </summary>
        protected virtual void _OnClickButton_speed_ok()
        {
        }

    }
}
