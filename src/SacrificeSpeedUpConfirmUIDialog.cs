/*
 * Diamond speed-up confirmation. On show it subscribes to the cost event and, when online, asks
 * the server for the per-minute cost; the buttons stay disabled until OnGetSpeedUpCost fills in
 * the total. The total is the per-minute cost times the remaining cooldown minutes, rounded up,
 * with a minimum of 1. OK rejects offline mode and insufficient diamonds, otherwise it sends the
 * speed-up request and closes.
 */
using System;
using UnityEngine.UI;
using Belsaro;

public class SacrificeSpeedUpConfirmUIDialog : UIBinderGenerator.SacrificeSpeedUpConfirmUIDialogGen
{
/* ************************************************
    外部调用接口 & 属性
**************************************************/
    public static SacrificeSpeedUpConfirmUIDialog Instance { get; private set; }

/*
    实例数据
*/
    double _costPerMin;
    int _totalCost;
/*
    组件生命周期函数
*/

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
/*
    界面事件回调
*/
    public override void OnShowDialog(object param = null)
    {
        base.OnShowDialog(param);

        Singleton<ClientEventManager>.Instance.Attach("SACRIFICE_FETCH_SPEED_UP_COST", OnGetSpeedUpCost, false);

        // Offline, no cost is fetched: the buttons work at once, and OK shows the offline notice.
        c_button_cancel.interactable = SingletonBehaviour<GameRunner>.Instance.OfflineMode;
        c_button_ok.interactable = SingletonBehaviour<GameRunner>.Instance.OfflineMode;

        if (SingletonBehaviour<GameRunner>.Instance.OfflineMode == false)
        {
            SacrificeUtils.FetchSpeedUpCost();
        }
    }

    public override void OnHideDialog()
    {
        base.OnHideDialog();

        // Detached on hide, so a reply that arrives later does not update a hidden dialog.
        Singleton<ClientEventManager>.Instance.Detach("SACRIFICE_FETCH_SPEED_UP_COST", OnGetSpeedUpCost);
    }
/*
    功能
*/
    public void UpdateCost(double costPerMin)
    {
        _costPerMin = costPerMin;

        double nextTimeRemains = SacrificeUtils.GetNextTimeRemains();
        double fullMin = Math.Ceiling(nextTimeRemains / 60);
        // Example: 125 seconds left gives ceil(2.08) = 3 minutes; at 1.5 per minute, floor(4.5) =
        // 4. With no time left, 0 is raised to 1.
        _totalCost = Math.Max((int)Math.Floor(_costPerMin * fullMin), 1);
    }

    public void UpdateContentView()
    {
        c_button_cancel.interactable = true;
        c_button_ok.interactable = true;
        c_text_cost.text = "× " + _totalCost;
    }
/*
    事件监听
*/
    private void OnGetSpeedUpCost(object data)
    {
        // The event payload is unboxed directly as double, which matches what SacrificeUtils
        // raises.
        UpdateCost((double)data);
        UpdateContentView();
    }
/*
    响应控件事件
*/

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();

        CloseDialog();
    }
    protected override void _OnClickButton_ok()
    {
        base._OnClickButton_ok();

        if (SingletonBehaviour<GameRunner>.Instance.OfflineMode)
        {
            Prompt.AutoAlert(Lang.Get("Not supported in offline mode."));
            return;
        }

        // Checked against the cost computed from the last reply; the cooldown may have shrunk
        // since then.
        if (UserUtils.IsDiamondEnough(_totalCost) == false)
        {
            Prompt.AutoAlert(Lang.Get("DIAMOND_NOT_ENOUGH_TO_SPEED_HEAVEN"));
            return;
        }

        SacrificeUtils.SendSpeedUpRequest();

        CloseDialog();
    }
    protected override void _OnClickButton_cancel()
    {
        base._OnClickButton_cancel();

        CloseDialog();
    }
}
