/*
 * Binds the monster page template's FoldingScrollRect and a RectTransform named as an item pool
 * through the UIBinder on the same GameObject. It adds no listeners, so scrolling and filling the
 * list are left to a subclass using these two fields.
 */
using Belsaro;
using Belsaro.Animation.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinderGenerator
{
    public class MainPageMonsterUITplGen : UITemplate
    {
        protected UIBinder _ui_binder;
        protected FoldingScrollRect c_scrollview_monsters;
        protected RectTransform c_pool_monster_item;
        protected override void OnAwake()
        {
            base.OnAwake();
            _ui_binder = gameObject.GetComponent<UIBinder>();
            c_pool_monster_item = _ui_binder.GetUIComponent<RectTransform>("Pool_monster_item", true);
            c_scrollview_monsters = _ui_binder.GetUIComponent<FoldingScrollRect>("ScrollView_monsters", true);
        }
    }
}
