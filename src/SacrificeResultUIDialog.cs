/*
 * Post-sacrifice summary opened when the main page's effect ends. On each show it computes the
 * multiplier from current soul and divides it by the multiplier that the stored pre-sacrifice soul
 * would give, using the current soul rate for both.
 */
using UnityEngine.UI;
using Belsaro;

public class SacrificeResultUIDialog : UIBinderGenerator.SacrificeResultUIDialogGen
{
/* ************************************************
    外部调用接口 & 属性
**************************************************/
    public static SacrificeResultUIDialog Instance { get; private set; }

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
    界面事件回调
**************************************************/

    public override void OnShowDialog(object param = null)
    {
        base.OnShowDialog(param);

        UpdateContentView();
    }

    public void UpdateContentView()
    {
        GameEntity userEntity = UserUtils.userEntity;
        BigNumber normalSoulCurrent = UserUtils.GetNormalSoul();
        BigNumber superSoulCurrent = UserUtils.GetSuperSoul();
        double soulRate = UserUtils.GetSoulRate();

        BigNumber currentSoulMultiplier = SacrificeUtils.CalcSacrificeMultiplier(normalSoulCurrent, superSoulCurrent, soulRate);
        // The snapshot already holds normal plus super soul, so it is passed as normal soul with
        // zero super.
        BigNumber soulMultiplierBefore = SacrificeUtils.CalcSacrificeMultiplier(GameGlobal.soulBeforeSacrifice, BigNumber.zero, soulRate);

        // Example: with rate + base = 0.1, a pre-sacrifice soul of 20 gives 3 and a current soul
        // of 50 gives 6, so the text shows 2.
        BigNumber difMultiplier = currentSoulMultiplier / soulMultiplierBefore;

        c_text_dialog.text = Lang.Get("SACRIFICE_RESULT_SUCCESS", "{multiple}", difMultiplier.ToLocalizedString());
        c_text_soul.text = (normalSoulCurrent + superSoulCurrent).ToLocalizedString();
        c_text_output_multiplier.text = "x" + currentSoulMultiplier.ToLocalizedString();
    }

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();
        CloseDialog();
    }
    protected override void _OnClickButton_ok()
    {
        base._OnClickButton_ok();
        CloseDialog();
    }
}
