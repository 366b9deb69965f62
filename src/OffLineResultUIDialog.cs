/*
 * Shows the offline money when opened. When the player closes it with either button, it plays a
 * sound and a particle effect, then grants the offline reward with true and closes once the
 * effect's callback runs.
 */
using BehaviorDesigner.Runtime;
using Entitas;
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class OffLineResultUIDialog : UIBinderGenerator.OffLineResultUIDialogGen
{
    /// <summary>
    /// Blocks repeat clicks while the effect plays; cleared when the dialog is shown and again in
    /// the effect callback.
    /// </summary>
    private bool _particle_showed = false;

    public static OffLineResultUIDialog Instance { get; private set; }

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

        c_text_count.text = "";
    }

    private void UpdateContent()
    {
        // 离线奖励积分
        BigNumber count = UserUtils.GetOfflineMoney();
        c_text_count.text = count.ToLocalizedString();
    }

    protected override void _OnClickButton_exit()
    {
        _close();
    }

    protected override void _OnClickButton_know()
    {
        _close();
    }

    private void _close()
    {
        if (_particle_showed == true)
        {
            return;
        }

        _particle_showed = true;
        AudioManager.Instance.PlaySound("getofflineReward.mp3");
        // The reward and the close wait for this callback, which ParticleEffect invokes either at
        // the effect's trigger time or when it despawns.
        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shuzhifeiru_Effect, transform, () =>
        {
            _particle_showed = false;
            UserUtils.GiveOfflineReward(true);
            CloseDialog();
        });
    }
}
