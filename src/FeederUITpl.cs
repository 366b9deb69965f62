/*
 * Feeder widget that listens to the shared feeder entity only while shown, attaching in OnShow and
 * detaching in OnHide. Its button advances to the next feeder type, and OnFeeder redraws the count
 * text from the option it receives.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;

public class FeederUITpl : UIBinderGenerator.FeederUITplGen, IFeederListener
{
    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnShow()
    {
        base.OnShow();
        RegisterEntityEvent();
    }

    protected override void OnHide()
    {
        base.OnHide();
        UnregisterEntityEvent();
    }

    private void RegisterEntityEvent()
    {
        FeederUtils.feederEntity.AddFeederListener(this);
    }

    private void UnregisterEntityEvent()
    {
        FeederUtils.feederEntity.RemoveFeederListener(this);
    }

    protected override void _OnClickButton_feed()
    {
        base._OnClickButton_feed();
        FeederUtils.ChangeToNextFeederType();
    }

    public void OnFeeder(GameEntity entity, FeederOption option)
    {
        // For FeederType.Max the "x" prefix is blanked, leaving only showText.
        c_text_feed_times_symbol.text = option.type == FeederType.Max ? "" : "x";
        c_text_feed_times.text = option.showText;
    }
}
