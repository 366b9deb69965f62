/*
 * Holds the sacrifice rules shared by the sacrifice UI and the red-dot check: soul and multiplier
 * formulas, and the cooldown read from the user entity's SacrificeInfo. Speed-ups and sacrifices
 * each have a server path, which posts to an endpoint and applies the reply in DoSpeedUp or
 * DoSacrifice. Each also has an offline path, DoSpeedUpLocal or DoSacrificeLocal, chosen by
 * GameRunner.OfflineMode. Every path ends by raising SACRIFICE_SPEED_UP_COMPLETE or
 * SACRIFICE_COMPLETE. The isSacrificing flag on the game context is set when a sacrifice starts
 * and cleared on success or failure.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsaro;
using UnityEngine;


public static class SacrificeUtils
{
    /// <summary>
    /// Divisor in CalcSoulNumberTotal. With the same unit as the threshold factor in
    /// CalcHistoryMoneyNeededForSacrifice and a quarter of its count, money at exactly the
    /// threshold for soul s gives a total of sqrt(4(s/150)²)·150 = 2s.
    /// </summary>
    private static BigNumber SoulCalcParam = new BigNumber(1.0, 5);

    public static GameContext gameContext
    {
        get
        {
            return Contexts.sharedInstance.game;
        }
    }

    public static GameEntity userEntity
    {
        get
        {
            return UserUtils.userEntity;
        }
    }
    public static BigNumber CalcSacrificeMultiplier(BigNumber normalSoul, BigNumber superSoul, double soulRate)
    {
        // Example: normal 20, super 0 and rate + base = 0.1 give 1 + 20 × 0.1 = 3.
        return BigNumber.one + ((normalSoul + superSoul) * (soulRate + GameConst.SACRIFICE_BASE_MULTIPLIER));
    }

    public static BigNumber CalcSoulNumberTotal()
    {
        // Grows with the square root of lifetime money: four times SoulCalcParam gives sqrt(4) ×
        // 150 = 300.
        BigNumber result = BigNumber.Sqrt(UserUtils.GetHistoryMoney() / SoulCalcParam) * 150.0;
        result.AdjustUnit();
        return result;
    }
    public static BigNumber CalcSoulNumberNext()
    {
        // Not clamped; DoSacrificeLocal adds this value as is.
        return CalcSoulNumberTotal() - UserUtils.GetNormalSoul();
    }

    public static BigNumber CalcHistoryMoneyNeededForSacrifice()
    {
        BigNumber curNormalSoul = UserUtils.GetNormalSoul();
        // With no normal soul yet, returns the same fixed first-sacrifice threshold that callers
        // use when times is 0.
        if (curNormalSoul <= BigNumber.zero)
        {
            return new BigNumber(GameConst.FIRST_HEAVEN_COUNT, GameConst.FIRST_HEAVEN_UNIT);
        }
        BigNumber soulQuotient = curNormalSoul / 150.0;
        // Example: 300 normal soul gives a quotient of 2, so the need is 2 × 2 × the factor, four
        // times the unit-5 factor.
        return soulQuotient * soulQuotient * new BigNumber(4.0, 5);
    }

    public static SacrificeInfoComponent GetSacrificeInfo()
    {
        // Reading creates a zeroed component when none exists, so callers never see a missing one.
        // GetSacrificeTimes and GetSuperSacrificeTimes return 0 instead and do not create one.
        if (userEntity.hasSacrificeInfo == false)
        {
            userEntity.AddSacrificeInfo(0, 0, 0, 0, 0, 0);
        }
        return userEntity.sacrificeInfo;
    }

    public static int GetSacrificeTimes()
    {
        if (userEntity.hasSacrificeInfo == false)
        {
            return 0;
        }
        return userEntity.sacrificeInfo.times;
    }

    public static int GetSuperSacrificeTimes()
    {
        if (userEntity.hasSacrificeInfo == false)
        {
            return 0;
        }
        return userEntity.sacrificeInfo.superTimes;
    }

    public static bool IsSacrificing()
    {
        return gameContext.isSacrificing;
    }

    public static double GetNextTimeRemains()
    {
        SacrificeInfoComponent sacrificeInfo = GetSacrificeInfo();
        // Remaining is lastTime + cooldown − now, clamped at 0. Example: lastTime 1000, cooldown
        // 3600 and now 4000 give 600.
        double nextTimeRemains = sacrificeInfo.lastTime + GameGlobal.sacrificeCdTime - TimeUtil.now;
        if (nextTimeRemains < 0)
        {
            nextTimeRemains = 0;
        }

        return nextTimeRemains;
    }

    public static void SetSacrificing(bool isSacrificing)
    {
        gameContext.isSacrificing = isSacrificing;
    }

    public static void FetchSpeedUpCost()
    {
        GameService.JsonPost(
            "game/api/v1.0/heaven/get_speed_heaven_cost_v110",
            null,
            OnFetchSpeedUpCostSuccess,
            OnFetchSpeedUpCostFailed);
    }

    public static void WatchAdForSpeedUp()
    {
        Singleton<AdManager>.Instance.ShowAd("AD_PLACEMENT_ID", OnWatchAdForSpeedUpSuccess, null, null);
    }

    public static void SendSpeedUpRequest()
    {
        GameService.JsonPost(
            "game/api/v1.0/heaven/speed_heaven_time_v110",
            null,
            OnSpeedUpRequestSuccess,
            OnSpeedUpRequestFailed);
    }


    private static void OnFetchSpeedUpCostSuccess(JObject data)
    {
        double cost = (double)data["speed_cost"];

        // Raised as a boxed double, which the speed-up dialog unboxes directly.
        Singleton<ClientEventManager>.Instance.Update("SACRIFICE_FETCH_SPEED_UP_COST", cost);
    }
    private static void OnFetchSpeedUpCostFailed(JObject data)
    {
        Prompt.AutoAlert(Lang.Get("GET_HEAVEN_SPEED_COST_FAIL"));
    }

    private static void OnWatchAdForSpeedUpSuccess()
    {
        if (SingletonBehaviour<GameRunner>.Instance.OfflineMode)
        {
            DoSpeedUpLocal();
        }
        else
        {
            SendSpeedUpRequest();
        }
    }
    private static void OnSpeedUpRequestSuccess(JObject data)
    {
        Prompt.AutoAlert(Lang.Get("SPEED_HEAVEN_SUCCESS"));
        // The success alert is shown first, then the reply is applied and the completion event
        // raised.
        DoSpeedUp(data);
    }
    private static void OnSpeedUpRequestFailed(JObject data)
    {
        if (data.ContainsKey("msg"))
        {
            Prompt.AutoAlert((string)data["msg"]);
        }
        else
        {
            Prompt.AutoAlert(Lang.Get("SPEED_HEAVEN_FAIL"));
        }
    }

    public static void DoSpeedUp(JObject data)
    {
        JToken serverTimeToken;
        // Each field is applied only if the reply contains it.
        if (data.TryGetValue("server_time", out serverTimeToken))
        {
            TimeUtil.Initialize((double)serverTimeToken);
        }

        JToken diamondCount;
        if (data.TryGetValue("diamond_count", out diamondCount))
        {
            UserUtils.UpdateDiamond((int)diamondCount);
        }

        JToken lastHeavenTime;
        if (data.TryGetValue("last_heaven_time", out lastHeavenTime))
        {
            // When last_heaven_time is present but today_speed_times is missing, the stored count
            // becomes 0.
            int todaySpeedUpTimes = 0;

            JToken todaySpeedUpTimesToken;
            if (data.TryGetValue("today_speed_times", out todaySpeedUpTimesToken))
            {
                todaySpeedUpTimes = (int)todaySpeedUpTimesToken;
            }

            SacrificeInfoComponent sacrificeInfo = GetSacrificeInfo();
            // Only today's speed-up count and last time change; the other fields are copied from
            // the current component.
            userEntity.ReplaceSacrificeInfo(sacrificeInfo.times, sacrificeInfo.superTimes, todaySpeedUpTimes, (double)lastHeavenTime, sacrificeInfo.lastKeepWeightTime, sacrificeInfo.keepWeightFreeTimes);
        }

        Singleton<ClientEventManager>.Instance.Update("SACRIFICE_SPEED_UP_COMPLETE", null);
    }

    public static void DoSpeedUpLocal()
    {
        SacrificeInfoComponent sacrificeInfo = GetSacrificeInfo();
        sacrificeInfo.todaySpeedUpTimes++;
        // Moves the last sacrifice time back by one full cooldown. Example: 600 of 3600 seconds
        // left becomes −3000, which GetNextTimeRemains clamps to 0.
        sacrificeInfo.lastTime = sacrificeInfo.lastTime - GameConst.HEAVEN_CD_TIME;
        // The component is mutated in place and then passed to Replace, so the entity registers
        // the change.
        userEntity.ReplaceSacrificeInfo(sacrificeInfo.times, sacrificeInfo.superTimes, sacrificeInfo.todaySpeedUpTimes, sacrificeInfo.lastTime, sacrificeInfo.lastKeepWeightTime, sacrificeInfo.keepWeightFreeTimes);

        Singleton<ClientEventManager>.Instance.Update("SACRIFICE_SPEED_UP_COMPLETE", null);
    }

    public static void WatchAdForSuperSacrifice()
    {
        Singleton<AdManager>.Instance.ShowAd("AD_PLACEMENT_ID", OnWatchAdForSuperSacrificeSuccess, null, null);

    }

    public static void SendSacrificeRequest(bool isSuperSacrifice)
    {
        // Set before posting and cleared by DoSacrifice or OnSacrificeRequestFailed, which lets
        // the confirm dialog block repeat clicks.
        SetSacrificing(true);

        // Sends the super flag as 1 or 0, the client time and the app version.
        RequestParams<int, int, long> data = new RequestParams<int, int, long>(isSuperSacrifice ? 1 : 0, TimeUtil.now, VersionConfig.Instance.version);

        GameService.JsonPost(
            "game/api/v1.0/sacrifice/sacrifice_with_retain_weight_v110",
            data,
            reply => { OnSacrificeRequestSuccess(reply); if (isSuperSacrifice) UserUtils.OnSuperSacrificeCheckBadge(); },
            OnSacrificeRequestFailed);
    }

    public static void DoSacrifice(JObject data)
    {
        // These fields are removed so UpdateAllWithData does not apply them.
        data.Remove("money_count");
        data.Remove("money_unit");

        TechUtils.ClearTech();

        BigNumber normalSoul = UserUtils.GetNormalSoul();
        BigNumber superSoul = UserUtils.GetSuperSoul();
        UserUtils.UpdateSoul(normalSoul, superSoul, 0);

        UserUtils.UpdateAllWithData(data);

        MonsterUtils.UpdateMonstersWithData(data);

        ChallengeUtils.Initialize();

        // Cleared before the event, so listeners already see the sacrifice as finished.
        SetSacrificing(false);

        Singleton<ClientEventManager>.Instance.Update("SACRIFICE_COMPLETE", null);
    }

    public static void DoSacrificeLocal(bool isSuperSacrifice)
    {
        SetSacrificing(true);

        TechUtils.ClearTech();

        BigNumber normalSoul = CalcSoulNumberNext();
        BigNumber superSoul = BigNumber.zero;
        if (isSuperSacrifice)
        {
            // A super sacrifice also grants super soul equal to 10% of the normal gain; 300 gives
            // 30.
            superSoul = normalSoul * 0.1;
        }

        UserUtils.AddSoul(normalSoul, superSoul);

        SacrificeInfoComponent sacrificeInfo = GetSacrificeInfo();
        // Setting lastTime to now restarts the cooldown; the super count rises only for a super
        // sacrifice.
        userEntity.ReplaceSacrificeInfo(sacrificeInfo.times + 1, sacrificeInfo.superTimes + (isSuperSacrifice ? 1 : 0), sacrificeInfo.todaySpeedUpTimes, TimeUtil.now, sacrificeInfo.lastKeepWeightTime, sacrificeInfo.keepWeightFreeTimes);

        SetSacrificing(false);

        Singleton<ClientEventManager>.Instance.Update("SACRIFICE_COMPLETE", null);
    }

    private static void OnWatchAdForSuperSacrificeSuccess()
    {
        if (SingletonBehaviour<GameRunner>.Instance.OfflineMode)
        {
            DoSacrificeLocal(true);
            // In the offline path the badge check runs here; online it runs in the request's
            // success callback.
            UserUtils.OnSuperSacrificeCheckBadge();
        }
        else
        {
            SendSacrificeRequest(true);
        }
    }
    private static void OnSacrificeRequestSuccess(JObject data)
    {
        DoSacrifice(data);
    }
    private static void OnSacrificeRequestFailed(JObject data)
    {
        // Only clears the flag; no alert is shown, unlike a failed speed-up.
        SetSacrificing(false);
    }
}
