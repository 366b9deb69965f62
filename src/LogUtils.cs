/*
 * Static helpers that report client events to the game server by posting small anonymous objects
 * as JSON through GameService.JsonPost. The events are registration, login, the ad lifecycle,
 * online pings, user trace steps, guide steps, server errors and money unit changes. Every method
 * returns without sending anything when GameRunner is in offline mode, and this flag is checked
 * again on each call. LogUserTrace also skips trace ids already recorded in LocalSave, and
 * GetLoadingModuleTraceID turns a resource path into the trace id for its loading module.
 */
using Newtonsoft.Json.Linq;
using Belsaro;
using Newtonsoft.Json;

public static class LogUtils
{
    /// <summary>
    /// 新机器注册
    /// </summary>
    public static void LogRegister()
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        // 注册信息上报
        JObject deviceInfo = JsonConvert.DeserializeObject(PlatformHelper.GetDeviceInfo()) as JObject;
        var data = new
        {
            brand = deviceInfo["brand"],
            model = deviceInfo["model"],
            version = deviceInfo["version"],
            os = deviceInfo["os"],
        };
        GameService.JsonPost("log/api/v1.0/log_register_v110", data);
    }

    /// <summary>
    /// 用户登录
    /// </summary>
    public static void LogLogin()
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
          // 登录信息上报
        var data = new
        {
            version = VersionConfig.Instance.version,
        };

        GameService.JsonPost("log/api/v1.0/log_login", data);
    }

    /// <summary>
    /// 看广告事件 开始
    /// </summary>
    public static void LogAd(string type)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        var data = new
        {
            type = type,
        };

        GameService.JsonPost("log/api/v1.0/log_ad", data);
    }

    /// <summary>
    /// 广告失败
    /// </summary>
    public static void LogAdFail(string type)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        var data = new
        {
            type = type,
        };

        GameService.JsonPost("log/api/v1.0/log_ad_fail", data);
    }

    /// <summary>
    /// 广告看到点播放成功
    /// </summary>
    public static void LogAdSuccess(string type)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        var data = new
        {
            type = type,
        };

        GameService.JsonPost("log/api/v1.0/log_ad_success", data);
    }

    /// <summary>
    /// 广告播放结束
    /// </summary>
    public static void LogAdFinish(string type)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        var data = new
        {
            type = type,
        };

        GameService.JsonPost("log/api/v1.0/log_ad_finish", data);
    }


    /// <summary>
    /// 游戏在线人数
    /// </summary>
    public static void LogOnlineInfo()
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        // The online ping is posted with a null body.
        GameService.JsonPost("log/api/v1.0/log_online_v110", null);
    }

    ///记录用户跟踪信息
    public static void LogUserTrace(NewUserTrace trace_id)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        if(trace_id == NewUserTrace.Unknown)
        {
            return;
        }

        //this because of 顺序没有保证 for new guide
        var logged = LocalSave.GetString("logged_user_trace", "");
        if(!string.IsNullOrWhiteSpace(logged)
            && logged.Contains(trace_id.ToString()))
        {
            return;
        }
        // The id is stored before the request is posted, so each trace id is reported at most once
        // while this save key exists, even if the post fails.
        logged += trace_id.ToString() + "|";
        LocalSave.SetString("logged_user_trace", logged);

        // The server receives the numeric enum value, while the local record holds the name.
        var data = new
        {
            trace_id = (int)trace_id
        };

        GameService.JsonPost("log/api/v1.1/log_user_data_trace_new", data);
    }

    public static NewUserTrace GetLoadingModuleTraceID(string path)
    {
        // The module name is taken from the fourth '/'-separated segment, so "a/b/c/Main/x" gives
        // Loading_Module_Main. A path with fewer than four segments throws
        // IndexOutOfRangeException. Names that are not listed return Unknown, which LogUserTrace
        // ignores.
        var arr = path.Split('/');
        string moduleName = arr[3];

        switch(moduleName)
        {
            case "Common":
                return NewUserTrace.Loading_Module_Common;
            case "Main":
                return NewUserTrace.Loading_Module_Main;
            case "User":
                return NewUserTrace.Loading_Module_User;
            case "Monster":
                return NewUserTrace.Loading_Module_Monster;
            case "Tech":
                return NewUserTrace.Loading_Module_Tech;
            case "Challenge":
                return NewUserTrace.Loading_Module_Challenge;
            case "Sacrifice":
                return NewUserTrace.Loading_Module_Sacrifice;
            case "Badge":
                return NewUserTrace.Loading_Module_Badge;
            case "OfflineReward":
                return NewUserTrace.Loading_Module_OfflineReward;
            case "Guide":
                return NewUserTrace.Loading_Module_Guide;
            default:
                return NewUserTrace.Unknown;
        }
    }

    /// <summary>
    /// 上报用户当前步骤
    /// </summary>
    public static void LogUserGuide(int guide_id)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        var data = new
        {
            step = guide_id,
        };

        GameService.JsonPost("log/api/v1.0/log_user_step", data);
    }

    /// <summary>
    /// 日志记录失败
    /// </summary>
    public static void LogServerError(int succ, string url, string error)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        // The int passed as succ is sent under the field name success, together with the url and
        // the error text.
        var data = new
        {
            success = succ,
            url = url,
            error = error,
        };

        GameService.JsonPost("log/api/v1.0/log_error", data);
    }

    /// <summary>
    /// 金额单位改变
    /// </summary>
    public static void LogUserMoneyUnit(int unit)
    {
        if(GameRunner.FromInstance().OfflineMode)
        {
            return;
        }
        // The current total score from MonsterUtils is sent together with the new unit.
        double curScore = MonsterUtils.GetTotalScore();
        var data = new
        {
            unit = unit,
            score = curScore,
        };

        GameService.JsonPost("log/api/v1.0/log_user_money_change", data);
    }

}
