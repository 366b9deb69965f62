/*
 * Singleton that logs a user in, either against the server or, in offline mode, from a bundled
 * login data text asset. Both paths end in OnGetUserInfo. That method unpacks the user data,
 * rebuilds monsters, and merges in either the local save or the full server data. It then
 * initializes the challenge, feeder and guide systems, starts the sync schedulers and sends the
 * login logs. The completion callback is held in a field until CompleteRoutine invokes and clears
 * it two frames later, so a later Login call overwrites an earlier pending callback.
 */
using Entitas;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsaro;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginManager : Singleton<LoginManager>
{
    private bool isNewUser;
    private string openId;
    public void Login(string openId, string password,System.Action completeCallback = null)
    {
        Debug.Log($"[LoginManager.Login] uid: {openId}");
        this.openId = openId;
        if(GameRunner.FromInstance().OfflineMode)
        {
            Login_local(openId, password, completeCallback);
            return;
        }
                
        Login_server(openId, password,completeCallback);

    }
    
    private System.Action completeDelegate = null;
    /// <summary>
    /// 服务器登录
    /// </summary>
    public void Login_server(string openId, string password,System.Action completeCallback = null)
    {
        this.completeDelegate = completeCallback;

        GameService.SetUserOpenId(openId);

        var data = new
        {
            open_id = openId,
            timestamp = TimeUtil.now
        };
        // Success continues in OnLoginSuccess_server. Failure only logs and shows an alert, so
        // completeDelegate is not invoked on that path.
        GameService.JsonPost("game/api/sys/login/login_test", data,
                             OnLoginSuccess_server,
                             OnLoginFailed_server);
    }

    void OnLoginSuccess_server(JObject resultData)
    {
        // For a new user the platform registration event fires and the userinfo request sends
        // is_client_data = 1; otherwise it sends 0.
        isNewUser = (bool)resultData["is_new_user"];
        if(isNewUser)
        {
            PlatformHelper.PostEventRegister();
        }
        var data = new
        {
            is_client_data = isNewUser ? 1 : 0,
            local_timestamp = TimeUtil.now,
            client_version = Application.version
        };
        UserUtils.UpdateServerInfoWithData(resultData);
        GameService.JsonPost("game/api/v1.0/user/userinfo", data, OnGetUserInfo);
    }

    void OnLoginFailed_server(JObject resultData)
    {
        Debug.Log("[LoginManager] Failed to connect server. Try starting offline mode.");
        Prompt.AutoAlert(Lang.Get("ALERT_CONNECT_FAILED"));
    }

    /// <summary>
    /// 本地登录
    /// </summary>
    public void Login_local(string uid, string password,System.Action completeCallback = null)
    {
        this.completeDelegate = completeCallback;

        GameService.SetUserOpenId(uid);

        // Offline login builds a fake server result that always marks the user as new.
        // OnLoginSuccess_local then reads the user data from the "txt_login_data" text resource
        // instead of requesting userinfo.
        JObject loginResult = new JObject
        {
            ["is_new_user"] = true,
            ["is_test_server"] = true,
        };
        OnLoginSuccess_local(loginResult);
    }

    void OnLoginSuccess_local(JObject resultData)
    {
        isNewUser = (bool)resultData["is_new_user"];
        UserUtils.UpdateServerInfoWithData(resultData);
        TextAsset loginJsonAsset = UnityEngine.Resources.Load<TextAsset>("txt_login_data");
        JObject loginData = JsonConvert.DeserializeObject(loginJsonAsset.text) as JObject;
        OnGetUserInfo(loginData);
    }

    void OnGetUserInfo(JObject data)
    {
        // isInitializing stays true through the whole unpack and until CompleteRoutine clears it
        // two frames later.
        Contexts.sharedInstance.game.isInitializing = true;

        GameGlobal.UnpackWithData(data);

        if(data.TryGetValue("server_time", out var serverTimeToken))
        {
            TimeUtil.Initialize((double)serverTimeToken);
        }

        bool needFixSacrifice = false;
        if(data.TryGetValue("need_fix_sacrifice", out var needFixSacrificeToken))
        {
            // Any positive need_fix_sacrifice value forces the full data path below, even when a
            // local save exists.
            needFixSacrifice = (int)needFixSacrificeToken > 0;
        }

        // 更新玩法主界面相关玩家数据
        UserUtils.UpdateUserBaseInfoWithData(data);

        // 重载怪物信息
        MonsterUtils.DestroyAllMonsters();
        MonsterUtils.CreateAllMonsters();

        // 更新玩家、关卡、怪物等外部简单特性，本地上限大于外部的话，取大的值
        if(needFixSacrifice == false && SyncUtils.ExistsLocalSave())
        {
            SyncUtils.LoadFromLocalSave();
            UserUtils.UpdateNecessaryInfoWithData(data);
        }
        else
        {
            UserUtils.UpdateAllWithData(data);
            MonsterUtils.UpdateMonstersWithData(data);
        }

        // 根据最新的怪物数据初始化关卡
        ChallengeUtils.Initialize();

        // 根据最新的怪物数据初始声望
        FeederUtils.Initialize();

        // 以最新的 tech、challenge 等信息筛选引导步骤
        GuideManager.FromInstance().Initialize();

        //定时同步到本地
        if(!GameRunner.FromInstance().OfflineMode)
        {
            // Server sync is scheduled every 1 s and local saving every 3.5 s, both with a 5 s
            // delay. Server sync is only scheduled online, while local saving is scheduled in both
            // modes.
            Scheduler.FromInstance().CreateScheduler(GameConst.SCHEDULER_KEY_SYNC_TO_SERVER, SyncUtils.SyncToServer, 1f, repeat: 0, delay: 5f);
        }
        Scheduler.FromInstance().CreateScheduler(GameConst.SCHEDULER_KEY_SYNC_TO_LOCAL, SyncUtils.SyncToLocalSave, 3.5f, repeat: 0, delay: 5f);

        // 上报 注册 与 登录
        if(isNewUser)
        {
            LogUtils.LogRegister();
        }
        LogUtils.LogLogin();
        CoroutineRunner.FromInstance().StartCoroutine(CompleteRoutine());
    }

    IEnumerator CompleteRoutine()
    {
        // 这里 Delay 两帧 是为了让 UI 层的内容全部刷新函数执行完
        yield return null;
        yield return null;
        Contexts.sharedInstance.game.isInitializing = false;

        // 负责初始化埋点
        Contexts.sharedInstance.game.isLoginFinished = true;
        // 调用外部传入的回调，可以在里面执行UI切换
        completeDelegate?.Invoke();
        completeDelegate = null;
    }

}
