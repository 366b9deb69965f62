/*
 * Binds an item template from the UIBinder on wake: a buy button, six images, a
 * HorizontalLayoutGroup and three texts. Only the buy button gets a listener, and it plays the
 * click sound through a virtual handler. The images and texts are left as the prefab sets them,
 * for subclass code to fill or toggle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Belsaro;
//auo-gen, do not modify 
namespace UIBinderGenerator
{
    public class TechItemUITplGen : UITemplate
    {
        //auo-gen binder and uibinder  
        protected UIBinder _ui_binder;
        protected UnityEngine.UI.Button c_button_buy;
        /// <summary>
        /// The lookup is generic on HorizontalLayoutGroup, so the object under "Panel_descriptions"
        /// must carry that component. The group lays its children out side by side in a row.
        /// </summary>
        protected UnityEngine.UI.HorizontalLayoutGroup c_panel_descriptions;
        protected UnityEngine.UI.Image c_image_bg_disable;
        protected UnityEngine.UI.Image c_image_bg_normal;
        protected UnityEngine.UI.Image c_image_buy_disabled;
        protected UnityEngine.UI.Image c_image_money_icon;
        protected UnityEngine.UI.Image c_image_monster_icon;
        protected UnityEngine.UI.Image c_image_price_bg;
        protected UnityEngine.UI.Text c_text_desc_part1;
        protected UnityEngine.UI.Text c_text_desc_part2;
        protected UnityEngine.UI.Text c_text_price;
        protected override void OnAwake()
        {
            // Without this call the UITemplate base OnAwake would be replaced and skipped.
            base.OnAwake();
            // A missing UIBinder makes this null, and the lookups below then throw.
            _ui_binder = this.gameObject.GetComponent<UIBinder>();
            c_button_buy = _ui_binder.GetUIComponent<UnityEngine.UI.Button>("Button_buy",true);
            c_image_bg_disable = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_bg_disable",true);
            c_image_bg_normal = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_bg_normal",true);
            c_image_buy_disabled = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_buy_disabled",true);
            c_image_money_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_money_icon",true);
            c_image_monster_icon = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_monster_icon",true);
            c_image_price_bg = _ui_binder.GetUIComponent<UnityEngine.UI.Image>("Image_price_bg",true);
            c_panel_descriptions = _ui_binder.GetUIComponent<UnityEngine.UI.HorizontalLayoutGroup>("Panel_descriptions",true);
            c_text_desc_part1 = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_desc_part1",true);
            c_text_desc_part2 = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_desc_part2",true);
            c_text_price = _ui_binder.GetUIComponent<UnityEngine.UI.Text>("Text_price",true);
            // The delegate targets the virtual handler, so a subclass override receives each buy
            // click.
            c_button_buy.onClick.AddListener(_OnClickButton_buy);
        }

        /// <summary>
        /// Overrides should call base to keep the click sound.
        /// </summary>
        protected virtual void _OnClickButton_buy()
        {
            AudioManager.Instance.PlaySound("click_btn.mp3");
        }
    }
}
