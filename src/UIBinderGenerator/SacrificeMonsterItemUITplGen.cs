/*
 * Fetches four images, a locked and an unlocked pedestal and portrait, from the UIBinder on the
 * same GameObject. It defines no buttons and no listeners, so this item reacts to no clicks of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
namespace UIBinderGenerator{
    public class SacrificeMonsterItemUITplGen : UITemplate
    {
        protected  UIBinder _ui_binder;

        protected Image c_image_ped_locked;
        protected Image c_image_ped_unlocked;
        protected Image c_image_portrait_locked;
        protected Image c_image_portrait_unlocked;

        /// <summary>
        /// base.OnAwake() runs before the lookups, and the four image fields stay null until they
        /// finish.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();

 			c_image_ped_locked = _ui_binder.GetUIComponent<Image>("Image_ped_locked", true);
 			c_image_ped_unlocked = _ui_binder.GetUIComponent<Image>("Image_ped_unlocked", true);
 			c_image_portrait_locked = _ui_binder.GetUIComponent<Image>("Image_portrait_locked", true);
 			c_image_portrait_unlocked = _ui_binder.GetUIComponent<Image>("Image_portrait_unlocked", true);
        }
    }
}
