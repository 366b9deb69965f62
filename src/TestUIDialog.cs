/*
 * Test dialog that reads an integer from its input field and uses it to post test requests to the
 * game service or to change local state. Its actions add diamonds, simulate hours offline, add
 * hours of output, or clear and reset the user. The clear and reset callbacks both close the
 * dialog, unregister the two sync schedulers by key, delete all encrypted local saves and show a
 * success prompt. _param is set to zero on each show and refreshed by CheckInputParam before each
 * use.
 */
using System;
using Newtonsoft.Json.Linq;
using Belsaro;

public class TestUIDialog : UIBinderGenerator.TestUIDialogGen
{
    /// <summary>
    /// Holds the parsed value of the input field, and stays 0 for blank or non-integer text.
    /// </summary>
    int _param;

    public static TestUIDialog Instance { get; private set; }

    /// <summary>
    /// 获取玩家的实体
    /// </summary>
    public static GameEntity userEntity
    {
        get
        {
            return UserUtils.userEntity;
        }
    }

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


    protected override void _OnClickButton_clear()
    {
        base._OnClickButton_clear();

        GameService.JsonPost("game/api/test/test_clear_user", null, (data) =>
        {
            OnClearBack(data);
        });
   
    }

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();

        CloseDialog();
    }


    protected override void _OnClickButton_diamond()
    {
        base._OnClickButton_diamond();
        CheckInputParam();
        var param = new
        {
            count = _param
        };

        GameService.JsonPost("game/api/test/test_add_diamond", param, (data) =>
        {
            OnTestAddDiamond(data);
        });
    }

    private void OnTestAddDiamond(JObject data)
    {
        // Only a response containing diamond_count updates the player's diamonds and closes the
        // dialog; any other response changes nothing.
        if (data.TryGetValue("diamond_count", out var diamond_count))
        {
            userEntity.ReplaceDiamond((int)diamond_count);

            CloseDialog();
        }
    }

    private void CheckInputParam()
    {
        // Surrounding whitespace is trimmed first, so " 5 " parses as 5.
        var inputVal = this.c_input_param.text.Trim();
        if (string.IsNullOrEmpty(inputVal))
        {
            _param = 0;
            return;
        }

        if (!int.TryParse(inputVal, out _param))
        {
            _param = 0;
            return;
        }

    }
    protected override void _OnClickButton_offline()
    {
        base._OnClickButton_offline();
        CheckInputParam();
        // The accepted range is 1 to 99 hours; for example, 3 becomes 10800 seconds of offline
        // time before the offline reward dialog is queued.
        if (_param > 0 && _param < 100)
        {
            GameGlobal.offline_time = _param * 3600;
            if (GameGlobal.offline_time > 0)
            {
                CloseDialog();
                PopUpManager.Instance.AddPopUp(OffLineRewardUIDialog.Instance);
            }
            else
            {
                GameGlobal.offline_time = 0;
            }
        }

    }

    protected override void _OnClickButton_output()
    {
        base._OnClickButton_output();
        CheckInputParam();
        if (_param > 0)
        {
            // Total output speed is multiplied by the hours converted to seconds: a speed of 2
            // over 5 hours adds 2 × 5 × 3600 = 36000 money.
            var output = UserUtils.GetTotalOutputSpeed() * _param*3600;
            UserUtils.AddMoney(output);
            CloseDialog();
        }
    }

    protected override void _OnClickButton_reset()
    {
        base._OnClickButton_reset();

        var param = new
        {
            _r = VersionConfig.Instance.version
        };

        // The reset request carries the client version as _r.
        GameService.JsonPost("game/api/test/test_reset", param, (data) =>
        {
            OnResetBack(data);
        });
    }

    private void OnResetBack(JObject data)
    {
        CloseDialog();
        // Same teardown as OnClearBack: both sync schedulers stop before the encrypted local saves
        // are wiped.
        SingletonBehaviour<Scheduler>.Instance.Unregister("SCHEDULER_KEY_SYNC_TO_SERVER");
        SingletonBehaviour<Scheduler>.Instance.Unregister("SCHEDULER_KEY_SYNC_TO_LOCAL");
        EncryptLocalSave.DeleteAll();
        Prompt.AutoAlert(Lang.Get("CLEAR_SUCCESS"));

    }

    private void OnClearBack(JObject obj)
    {
        CloseDialog();
        SingletonBehaviour<Scheduler>.Instance.Unregister("SCHEDULER_KEY_SYNC_TO_SERVER");
        SingletonBehaviour<Scheduler>.Instance.Unregister("SCHEDULER_KEY_SYNC_TO_LOCAL");
        EncryptLocalSave.DeleteAll();
        Prompt.AutoAlert(Lang.Get("CLEAR_SUCCESS"));
    }
    protected override void OnShow()
    {
        base.OnShow();
        _param = 0;
    }
}
