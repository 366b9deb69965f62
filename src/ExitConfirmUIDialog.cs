/*
 * Exit-confirmation dialog that quits the application when confirmed. It closes itself when the
 * close button is pressed or when a three-second countdown runs out. The static Instance is set on
 * awake and cleared on destroy, and each OnShowDialog resets the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;

public class ExitConfirmUIDialog : UIBinderGenerator.ExitConfirmUIDialogGen
{
    private float _close_cd = 3f;

    public static ExitConfirmUIDialog Instance { get; private set; }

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
        _close_cd = 3f;
    }

    void Update()
    {
        // A countdown already at zero stays there, so CloseDialog is called once per showing, for
        // example after about 180 frames at 60 fps.
        if(_close_cd <= 0)
        {
            return;
        }
        _close_cd -= Time.deltaTime;
        if(_close_cd <= 0)
        {
            CloseDialog();
        }
    }


    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();
        CloseDialog();
    }

    protected override void _OnClickButton_confirm()
    {
        base._OnClickButton_confirm();
        Application.Quit();
    }
}
