/*
 * Serializes the user entity and every monster entity to JSON, either posting them to the game
 * server or storing them in encrypted local storage, and loads them back. For the server, user
 * info, output info and all monsters go as three separate compact JSON strings inside one body. A
 * failed server sync is routed by its "succ" code, either to an exception request whose reply
 * reloads user and monster data or to a prompt. The local save merges user and output info into
 * one object, stores monsters as a real array under "anim_list", and is keyed by the player's open
 * id.
 */
using Entitas;
using Belsaro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class SyncUtils
{
    // 为了方便书写代码，加了一些简单的工具属性
    public static GameEntity userEntity => UserUtils.userEntity;

    /// <summary>
    /// Each part is serialized to a string first, so the body carries JSON strings nested inside
    /// JSON, not nested objects.
    /// </summary>
    public static void SyncToServer()
    {
        string serializedUserInfo = GetSerializedUserInfo();
        string serializedAllMonstersInfo = GetSerializedAllMonstersInfo();
        string serializedUserOutputInfo = GetSerializedUserOutputInfo();
        int timestamp = TimeUtil.now;

        var body = new
        {
            user_attr = serializedUserInfo,
            user_anim_list_attr = serializedAllMonstersInfo,
            user_output_attr = serializedUserOutputInfo,
            timestamp = timestamp
        };

        GameService.JsonPost("game/api/sys/sync/sync_data_to_server_v130", body, OnSyncToServerSuccess, OnSyncToServerFailed);

        // 这里记一行LOG，方便开发阶段确定问题
        UnityEngine.Debug.Log("[SyncUtils] SyncToServer");
    }

    private static void OnSyncToServerSuccess(JObject data)
    {
        // 这里记一行LOG，方便开发阶段确定问题
        UnityEngine.Debug.Log("[SyncUtils] Sync to server successfully.");
    }

    private static void OnSyncToServerFailed(JObject data)
    {
        // The result of TryGetValue is ignored and the token is cast to int straight away, so the
        // reply must carry a numeric "succ".
        data.TryGetValue("succ", out var jsonTokenSucc);
        int succ = (int)jsonTokenSucc;
        UnityEngine.Debug.Log(string.Format("[SyncUtils] Failed to sync to server.\n succ={0}", succ));
        // Code 1043 asks the server for fresh data through
        // RequestDataForProcessingServerSyncException; 1046 shows the server's "msg" text; any
        // other code is only logged.
        if (succ == 1043)
        {
            RequestDataForProcessingServerSyncException();
        }
        else if (succ == 1046)
        {
            // 修改时钟，直接拒绝
            Prompt.AutoAlert((string)data["msg"]);
        }
    }

    /// <summary>
    /// Sends the current time and the client's data version; the reply is handled by
    /// OnDataForProcessingServerSyncException.
    /// </summary>
    public static void RequestDataForProcessingServerSyncException()
    {
        var body = new
        {
            timestamp = TimeUtil.now,
            data_version = VersionConfig.Instance.version
        };
        GameService.JsonPost("game/api/v1.0/process_exception", body, OnDataForProcessingServerSyncException);
    }

    /// <summary>
    /// Overwrites user and monster state from the reply, then re-initializes challenges so they
    /// match the replaced data.
    /// </summary>
    private static void OnDataForProcessingServerSyncException(JObject data)
    {
        UserUtils.UpdateAllWithData(data);
        MonsterUtils.UpdateMonstersWithData(data);
        ChallengeUtils.Initialize();
    }

    /// <summary>
    /// Local saves are per account: the key is the "save_" prefix followed by the open id, so
    /// another login reads a different slot.
    /// </summary>
    public static string GetLocalSaveKey()
    {
        return "save_" + UserUtils.GetOpenId();
    }

    public static string GetLocalSaveTimeKey()
    {
        return "save_time_" + UserUtils.GetOpenId();
    }

    public static bool ExistsLocalSave()
    {
        // Only checks that some non-whitespace text is stored, not that it parses.
        string data = EncryptLocalSave.GetString(GetLocalSaveKey(), "");
        return !string.IsNullOrWhiteSpace(data);
    }

    public static void SyncToLocalSave()
    {
        // The output fields are merged into the user object, so the local save is one flat object
        // instead of the separate strings sent to the server.
        var userInfoJsonObject = CreateUserInfoJson();
        var userOutputInfoJsonObject = CreateUserOutputInfoJson();
        userInfoJsonObject.Merge(userOutputInfoJsonObject);
        var monstersJson = new JArray();
        MonsterUtils.ForeachMonster(
            monsterEntity =>
            {
                monstersJson.Add(CreateMonsterJson(monsterEntity));
                return;
            });
        // Monsters are stored as JSON objects in an array here, unlike
        // GetSerializedAllMonstersInfo, which keys string-encoded monsters by id.
        userInfoJsonObject["anim_list"] = monstersJson;
        string data = userInfoJsonObject.ToString(Formatting.None);
        EncryptLocalSave.SetString(GetLocalSaveKey(), data);
        // The save time is written before Save runs, so both values are persisted together.
        SyncLocalSaveTime();

        // 这里记一行LOG，方便开发阶段确定问题
        UnityEngine.Debug.Log("[SyncUtils] SyncToLocalSave");

        // Writes pending encrypted values to storage; the SetString and SetInt calls above come
        // before it.
        Belsaro.EncryptLocalSave.Save();
    }

    public static void LoadFromLocalSave()
    {
        // A missing save returns quietly and leaves current state unchanged.
        string dataString = EncryptLocalSave.GetString(GetLocalSaveKey(), "");
        if (string.IsNullOrWhiteSpace(dataString))
        {
            return;
        }
        
        // 解析user表数据
        if (!(JsonConvert.DeserializeObject(dataString) is JObject data))
        {
            return;
        }
        // The same object goes to both updaters, just as the server's exception reply does in
        // OnDataForProcessingServerSyncException.
        UserUtils.UpdateAllWithData(data);

        // 解析anim表数据
        MonsterUtils.UpdateMonstersWithData(data);
    }

    public static void SyncLocalSaveTime()
    {
        // Stored as an integer timestamp; GetLocalSaveTime returns 0 when nothing was ever saved.
        EncryptLocalSave.SetInt(GetLocalSaveTimeKey(), TimeUtil.now);
    }

    public static int GetLocalSaveTime()
    {
        return EncryptLocalSave.GetInt(GetLocalSaveTimeKey(), 0);
    }

    public static string GetSerializedUserInfo()
    {
        return CreateUserInfoJson().ToString(Formatting.None);
    }

    private static JObject CreateUserInfoJson()
    {
        // Big numbers are split into num and unit pairs. head_url, accident_over_time and
        // feed_cost_reduce_rate are always written as the fixed values shown, and is_gain_guide
        // stores the bool as 1 or 0.
        return new JObject
        {
            ["openid"] = userEntity.user.openId,
            ["name"] = userEntity.user.userName,
            ["user_id"] = userEntity.user.userId,
            ["head_url"] = "",
            ["buff"] = userEntity.doubleBuffTime.value,
            ["double_cd_time"] = userEntity.parcelTime.value,
            ["accident_over_time"] = 0,
            ["money_tech_info"] = UserUtils.SerializedTech(),
            ["history_money_tech_info"] = UserUtils.SerializedHistoryTech(),
            ["egg_count"] = userEntity.soul.normal.num,
            ["egg_unit"] = userEntity.soul.normal.unit,
            ["egg_super_count"] = userEntity.soul.super.num,
            ["egg_super_unit"] = userEntity.soul.super.unit,
            ["egg_rate"] = userEntity.soul.rateForNormal,
            ["feed_cost_reduce_rate"] = 1,
            ["badge_info"] = UserUtils.GetSerializedBadgeInfo(),
            ["watch_ad_times"] = userEntity.watchAdsInfo.count,
            ["is_gain_guide"] = userEntity.isNewbieGuideRewardReceived ? 1 : 0
        };
    }


    public static string GetSerializedUserOutputInfo()
    {
        return CreateUserOutputInfoJson().ToString(Formatting.None);
    }

    private static JObject CreateUserOutputInfoJson()
    {
        // Money, history money and total output speed each become a num and unit pair from their
        // BigNumber values.
        return new JObject
        {
            ["money_count"] = userEntity.money.value.num,
            ["money_unit"] = userEntity.money.value.unit,
            ["history_money_count"] = userEntity.historyMoney.value.num,
            ["history_money_unit"] = userEntity.historyMoney.value.unit,
            ["output_count"] = userEntity.totalOutputSpeed.value.num,
            ["output_unit"] = userEntity.totalOutputSpeed.value.unit
        };
    }

    public static string GetSerializedAllMonstersInfo()
    {
        JObject data = new JObject();
        // Each monster is stored as a string under "monster_data_" plus its id, so two entities
        // with the same id would leave only the last one.
        MonsterUtils.ForeachMonster(
            monsterEntity =>
            {
                string key = "monster_data_" + monsterEntity.monster.id;
                string value = GetSerializedMonster(monsterEntity);
                data[key] = value;
                return;
            });
        return data.ToString(Formatting.None);
    }

    public static string GetSerializedMonster(GameEntity monsterEntity)
    {
        return CreateMonsterJson(monsterEntity).ToString(Formatting.None);
    }

    private static JObject CreateMonsterJson(GameEntity monsterEntity)
    {
        var dataByJson = new JObject
        {
            ["id"] = monsterEntity.monster.id,
            ["accident_over_time"] = 0,
            ["weight"] = monsterEntity.weight.value,
            ["breakthrough_level"] = MonsterUtils.GetBreakthroughLevel(monsterEntity),
            ["manager_openid"] = "",
            ["manager_name"] = "",
            ["manager_head_url"] = "",
            ["cur_output_time"] = monsterEntity.outputProceed.proceededTime,
            ["output_time"] = monsterEntity.output.time
        };
        // Missing multipliers are written as neutral values: rate count 1 with unit 0 for the
        // output multipliers, and 1 for the feed cost and output time rates.
        if (monsterEntity.outputValueMultipliers.multipliers.TryGetValue(OutputValueMultiplierType.Tech, out var techInfo))
        {
            dataByJson["money_tech_rate_count"] = techInfo.num;
            dataByJson["money_tech_rate_unit"] = techInfo.unit;
        }
        else
        {
            dataByJson["money_tech_rate_count"] = 1;
            dataByJson["money_tech_rate_unit"] = 0;
        }

        if (monsterEntity.outputValueMultipliers.multipliers.TryGetValue(OutputValueMultiplierType.Badge, out var badgeInfo))
        {
            dataByJson["badge_rate_count"] = badgeInfo.num;
            dataByJson["badge_rate_unit"] = badgeInfo.unit;
        }
        else
        {
            dataByJson["badge_rate_count"] = 1;
            dataByJson["badge_rate_unit"] = 0;
        }

        if (monsterEntity.feedCostMultipliers.multipliers.TryGetValue(FeedCostMultiplierType.Tech, out var feedSaveInfo))
        {
            dataByJson["feed_cost_reduce_rate"] = feedSaveInfo;
        }
        else
        {
            dataByJson["feed_cost_reduce_rate"] = 1;
        }

        // output_time_reduce_rate is read from the Challenge multiplier, not the Tech one.
        if (monsterEntity.outputTimeMultipliers.multipliers.TryGetValue(OutputTimeMultiplierType.Challenge, out var reduceTimeInfo))
        {
            dataByJson["output_time_reduce_rate"] = reduceTimeInfo;
        }
        else
        {
            dataByJson["output_time_reduce_rate"] = 1;
        }
        
        return dataByJson;
    }
}
