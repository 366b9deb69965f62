/*
 * Shows short messages to the player. AutoAlert takes an alert from its pool, sets the text and
 * hands it to the flow manager, which displays it.
 */
using Belsaro;
using Belsaro.Delegate;

public static class Prompt
{
    public static void AutoAlert(string text)
    {
        var flow = AutoAlertPool.Instance.Spawn(null);
        flow.SetText(text);
        FlowManager.Instance.AddFlow(flow);
    }

    public static void alertOK(string text, string title = "", CallFuncVoid click_ok_callback = null)
    {
    }

    public static void alert(string text, string func_content1, string func_content2, Belsaro.Delegate.CallFuncVoid func1, Belsaro.Delegate.CallFuncVoid func2, string title = "")
    {

    }

    public static void alertOKCancel(string text, CallFuncVoid ok_click_callback = null, CallFuncVoid cancel_click_callback = null, string ok_text = null, string cancel_text = null)
    {
    }
}
