/*
 * Resolves the frame, line, portrait image and weight text of one challenge item through the
 * UIBinder on the same GameObject, after the base OnAwake has run. It adds no listeners and writes
 * no values; the four fields are there for a subclass to fill.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class EntireChallengeItemUITplGen : UITemplate
    {
        protected UIBinder _ui_binder;
        protected Image c_image_frame;
        protected Image c_image_line;
        protected Image c_image_monster_portrait;
        protected Text c_text_monster_weight;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_image_frame = _ui_binder.GetUIComponent<Image>("Image_frame", true);
            c_image_line = _ui_binder.GetUIComponent<Image>("Image_line", true);
            c_image_monster_portrait = _ui_binder.GetUIComponent<Image>("Image_monster_portrait", true);
            c_text_monster_weight = _ui_binder.GetUIComponent<Text>("Text_monster_weight", true);
        }
    }
}
