/*
 * Confirmation dialog offering a normal sacrifice or an ad-backed super sacrifice. Both buttons
 * ignore clicks while a sacrifice is in progress. Each stores the current total soul for the
 * result dialog, then hands off to SacrificeUtils. A normal sacrifice runs locally in offline mode
 * and goes to the server otherwise; a super sacrifice goes through an ad first.
 */
using UnityEngine.UI;
using Belsaro;

public class SacrificeConfirmUIDialog : UIBinderGenerator.SacrificeConfirmUIDialogGen
{
/* ************************************************
    外部调用接口 & 属性
**************************************************/
    public static SacrificeConfirmUIDialog Instance { get; private set; }

/* ************************************************
    组件生命周期函数
**************************************************/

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

/* ************************************************
    功能
**************************************************/
    void UpdateSoulBeforeSacrifice()
    {
        // The snapshot is the sum of normal and super soul, taken before any change, so the result
        // dialog can compare against the pre-sacrifice state.
        GameGlobal.soulBeforeSacrifice = UserUtils.GetNormalSoul() + UserUtils.GetSuperSoul();
    }
/* ************************************************
    响应控件事件
**************************************************/

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();

        CloseDialog();
    }
    protected override void _OnClickButton_sacrifice_normal()
    {
        base._OnClickButton_sacrifice_normal();

        // The flag stays set from the request until the reply, so a second click cannot submit
        // twice.
        if (SacrificeUtils.IsSacrificing())
        {
            return;
        }

        UpdateSoulBeforeSacrifice();

        if (SingletonBehaviour<GameRunner>.Instance.OfflineMode)
        {
            SacrificeUtils.DoSacrificeLocal(false);
        }
        else
        {
            SacrificeUtils.SendSacrificeRequest(false);
        }

    }

    protected override void _OnClickButton_sacrifice_super()
    {
        base._OnClickButton_sacrifice_super();

        if (SacrificeUtils.IsSacrificing())
        {
            return;
        }

        UpdateSoulBeforeSacrifice();

        // The snapshot is taken before the ad, because the sacrifice runs from the ad's success
        // callback.
        SacrificeUtils.WatchAdForSuperSacrifice();
    }
}
