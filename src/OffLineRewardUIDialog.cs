/*
 * Offers the offline reward by showing the offline time and money. The bounds button plays a
 * rewarded ad that doubles the reward and hands over to OffLineResultUIDialog. The exit button
 * plays the collect effect and grants the reward with false.
 */
using BehaviorDesigner.Runtime;
using Entitas;
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class OffLineRewardUIDialog : UIBinderGenerator.OffLineRewardUIDialogGen
{
    /// <summary>
    /// Ad unit id passed to AdManager.ShowAd for the doubling ad.
    /// </summary>
    private const string REWARD_OFFLINE_AD_ID = "YOUR_REWARD_AD_UNIT_ID";

    private bool _particle_showed = false;

    public static OffLineRewardUIDialog Instance { get; private set; }

    protected override void OnAwake()
    {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowDialog(object param = null)
    {
        base.OnShowDialog(param);

        UpdateContent();
        _particle_showed = false;
    }

    public override void OnHideDialog()
    {
        base.OnHideDialog();

        c_text_time.text = "";
        c_text_money.text = "";
    }

    private void UpdateContent()
    {
        // 离线奖励积分
        BigNumber count = UserUtils.GetOfflineMoney();
        // GameGlobal.offline_time is shown in hours, minutes and seconds form.
        c_text_time.text = TimeUtil.GetTimeStrHHMMSS(GameGlobal.offline_time, false, false);
        c_text_money.text = count.ToLocalizedString();
    }

    protected override void _OnClickButton_bounds()
    {
        base._OnClickButton_bounds();

        // The success callback doubles the reward, closes this dialog and queues the result
        // dialog, which grants the doubled amount when it is closed.
        // OffLineResultUIDialog.Instance is set only while that dialog object is awake.
        AdManager.Instance.ShowAd(REWARD_OFFLINE_AD_ID, () =>
        {
            UserUtils.DoubleOfflineReward();
            CloseDialog();
            PopUpManager.Instance.AddPopUp(OffLineResultUIDialog.Instance, true, null, true, false, 0.5f);
        }, null, null);
    }

    protected override void _OnClickButton_exit()
    {
        if (_particle_showed)
        {
            return;
        }

        AudioManager.Instance.PlaySound("getofflineReward.mp3");
        // The flag is set before the effect starts, so repeat exit clicks return early until the
        // callback clears it.
        _particle_showed = true;
        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shuzhifeiru_Effect, transform, () =>
        {
            _particle_showed = false;
            UserUtils.GiveOfflineReward(false);
            CloseDialog();
        });
    }
}
