/*
 * Checks the rules for sacrifice, cool-down, offline reward, badges, rank and the double buff by
 * calling the game's utilities and systems in this process and reading the user's state. Each test
 * first sets the values it relies on through the User replace methods. Each later step works on
 * the state the earlier steps left, so the order of calls matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Belsaro;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules under sacrifice, offline reward, badges, rank and the double buff, on the game's own classes.</summary>
    public class SacrificeRuleTests : GameWorld
    {

        [Fact]
        public void SacrificeGivesSoulsFromHistoryMoneyClearsTechsAndRaisesTheNextNeed()
        {
            // 100 at unit 4 is 1e14, exactly what the first sacrifice needs.
            User.ReplaceHistoryMoney(new BigNumber(100, 4));
            Assert.Equal(1.0, D(SacrificeUtils.CalcHistoryMoneyNeededForSacrifice()) / 1e14, 9);
            Assert.Equal(47.434, D(SacrificeUtils.CalcSoulNumberTotal()), 3);
            // A tech is added so that the sacrifice's clearing can be seen.
            UserUtils.AddNewUnlockedTech(1);

            // Uses the local path rather than a server reply; false means a normal sacrifice.
            SacrificeUtils.DoSacrificeLocal(false);
            Assert.Equal(47.434, D(UserUtils.GetNormalSoul()), 3);
            Assert.Empty(UserUtils.GetTechList());
            Assert.Contains(1, UserUtils.GetHistoryTechList());
            Assert.Equal(1, SacrificeUtils.GetSacrificeTimes());
            // The full cool-down remains right after a sacrifice.
            Assert.Equal(GameGlobal.sacrificeCdTime, SacrificeUtils.GetNextTimeRemains(), 1.0);
            // 47.434 normal souls and no super souls give a multiplier of 1.9487.
            Assert.Equal(1.9487, D(SacrificeUtils.CalcSacrificeMultiplier(UserUtils.GetNormalSoul(), UserUtils.GetSuperSoul(), 0)), 4);
            // The next sacrifice needs four times the history money.
            Assert.Equal(4.0, D(SacrificeUtils.CalcHistoryMoneyNeededForSacrifice()) / 1e14, 6);
            // History money is still 1e14, below the new 4e14, so the check fails.
            Assert.False(UserUtils.IsHistoryMoneyEnough(SacrificeUtils.CalcHistoryMoneyNeededForSacrifice()));

            // A super sacrifice adds a tenth of the gain as super souls.
            User.ReplaceHistoryMoney(new BigNumber(400, 4));
            SacrificeUtils.DoSacrificeLocal(true);
            // Normal souls double to 94.868, which is 2 × 47.434, and the super souls are 47.434 /
            // 10 = 4.743.
            Assert.Equal(94.868, D(UserUtils.GetNormalSoul()), 3);
            Assert.Equal(4.743, D(UserUtils.GetSuperSoul()), 3);
            Assert.Equal(2, SacrificeUtils.GetSacrificeTimes());
            Assert.Equal(1, SacrificeUtils.GetSuperSacrificeTimes());
        }

        [Fact]
        public void CoolDownEndsAfterItsTimeAndSpeedUpsShortenIt()
        {
            int cd = GameGlobal.sacrificeCdTime;
            // The last sacrifice was cd + 5 seconds ago, so nothing remains.
            User.AddSacrificeInfo(1, 0, 0, TimeUtil.now - cd - 5, 0, 0);
            Assert.Equal(0, SacrificeUtils.GetNextTimeRemains());

            // Replace rather than Add, so the record now holds a sacrifice made this second.
            User.ReplaceSacrificeInfo(1, 0, 0, TimeUtil.now, 0, 0);
            Assert.Equal(cd, SacrificeUtils.GetNextTimeRemains(), 1.0);
            // A local speed-up adds one to the day's count and takes 10800 seconds off, never
            // going below 0.
            SacrificeUtils.DoSpeedUpLocal();
            Assert.Equal(1, SacrificeUtils.GetSacrificeInfo().todaySpeedUpTimes);
            Assert.Equal(Math.Max(cd - 10800, 0), SacrificeUtils.GetNextTimeRemains(), 1.0);

            // Online the server's reply sets diamonds, the last sacrifice time and the day's speed-ups.
            SacrificeUtils.DoSpeedUp(new JObject { ["diamond_count"] = 320, ["last_heaven_time"] = TimeUtil.now - 100.0, ["today_speed_times"] = 2 });
            Assert.Equal(320, UserUtils.GetDiamond());
            Assert.Equal(2, SacrificeUtils.GetSacrificeInfo().todaySpeedUpTimes);
            // The remaining time is counted from the server's last time, 100 seconds ago.
            Assert.Equal(Math.Max(cd - 100, 0), SacrificeUtils.GetNextTimeRemains(), 1.0);
        }

        [Fact]
        public void OfflineRewardNeedsTheGuideDoneAddsShortAbsencesSilentlyAndDoubles()
        {
            User.ReplaceTotalOutputSpeed(new BigNumber(2, 0));
            User.ReplaceMoney(new BigNumber(100, 0));
            // The guide steps are done, but the newbie reward flag is still false.
            Singleton<GuideManager>.Instance.InitCompletedGuideSteps(GuideType.Newbie);
            // The save time 100 seconds back is the absence that gets measured.
            EncryptLocalSave.SetInt(SyncUtils.GetLocalSaveTimeKey(), TimeUtil.now - 100);

            UserUtils.CheckOfflineReward();
            // No reward is given while the newbie guide reward has not been received.
            Assert.Equal(100, D(UserUtils.GetMoney()));

            User.isNewbieGuideRewardReceived = true;
            UserUtils.CheckOfflineReward();
            // 100 + 2 × 100 seconds = 300, up to 302 for the seconds the test itself takes.
            Assert.InRange(D(UserUtils.GetMoney()), 300, 302);
            // History money gets only the 200 earned.
            Assert.InRange(D(UserUtils.GetHistoryMoney()), 200, 202);

            // A save time ahead of the clock gives nothing.
            EncryptLocalSave.SetInt(SyncUtils.GetLocalSaveTimeKey(), TimeUtil.now + 60);
            var money = D(UserUtils.GetMoney());
            UserUtils.CheckOfflineReward();
            Assert.Equal(money, D(UserUtils.GetMoney()));

            // The dialog's reward: output speed × time away, twice the time with the ad.
            GameGlobal.offline_time = 3600;
            // 2 a second × 3600 = 7200.
            Assert.Equal(7200, D(UserUtils.GetOfflineMoney()));
            UserUtils.DoubleOfflineReward();
            User.ReplaceBadgeInfo(new List<int> { 10 });
            UserUtils.GiveOfflineReward(true);
            // Doubling before giving makes 2 × 7200 = 14,400.
            Assert.Equal(money + 14400, D(UserUtils.GetMoney()), 6);
            // The offline time is used up, so it is reset to 0.
            Assert.Equal(0, GameGlobal.offline_time);
        }

        [Fact]
        public void BadgesAreCollectedOnceWhenTheirConditionHoldsAndMultiplyOutput()
        {
            LayerManager.Instance.resetLayers();
            // Loads and places the badge toast, so that Host.Show can print the collected badge's
            // name.
            var toast = AssetManager.Instance.loadSync<GameObject>(PathUtils.GetUIPrefabPath("Badge/MainPageBadgNeirongUIFlow"));
            UnityEngine.Object.Instantiate(toast).AddComponent<MainPageBadgNeirongUIFlow>();
            ChallengeUtils.Initialize();
            var multipliers = new BadgeMultiplierUpdateSystem(Contexts.sharedInstance);
            User.ReplaceBadgeInfo(new List<int>());
            // 9.99e6 is just under the 1e7 that badge 3 needs.
            User.ReplaceMoney(new BigNumber(9.99, 2));
            MonsterUtils.UpdateWeight(1, 1);

            UserUtils.CheckBadge();
            Assert.Empty(User.badgeInfo.collected);
            // One monster unlocked, out of the two that badge 1 needs.
            Assert.Equal("1/2", UserUtils.GetBadgeUnlockProcess(BadgeConfig.Get(1)).desc);

            // Two monsters unlocked (badge 1) and 1e7 money (badge 3).
            MonsterUtils.UpdateWeight(2, 1);
            User.ReplaceMoney(new BigNumber(10, 2));
            UserUtils.CheckBadge();
            // A second check adds nothing: each badge is collected only once.
            UserUtils.CheckBadge();
            Assert.Equal(new List<int> { 1, 3 }, User.badgeInfo.collected);
            // New badges are saved as ids, each followed by a |.
            Assert.Equal("1|3|", LocalSave.GetString("u1_new_badge", ""));
            Assert.Contains("Text_name \"初识神兽\"", Host.Show());

            // Super sacrifice and offline reward badges are a chance of param_a in 10000: here certain.
            UserUtils.OnSuperSacrificeCheckBadge();
            UserUtils.OnOfflineRewardCheckBadge(false);
            // Collected in call order: 12 for the super sacrifice, then 10 for the offline reward.
            Assert.Equal(new List<int> { 1, 3, 12, 10 }, User.badgeInfo.collected);

            multipliers.Execute();
            // With four badges collected, monster 5's badge multiplier is 16.
            Assert.Equal(16, D(MonsterUtils.GetMonster(5).outputValueMultipliers.multipliers[OutputValueMultiplierType.Badge]));

            // Seeing a badge on its page takes it off the new list.
            Assert.True(UserUtils.CheckBadgeIsNew(BadgeConfig.Get(3)));
            Assert.False(UserUtils.CheckBadgeIsNew(BadgeConfig.Get(3)));
        }

        [Fact]
        public void RankRisesOneLevelWhenHistoryMoneyReachesTheNext()
        {
            User.ReplaceHistoryMoney(new BigNumber(994, 0));
            // 994 is below the next threshold, so the rank starts at level 1.
            UserUtils.InitUserLevel();
            Assert.Equal(1, UserUtils.GetCurrentLevel().id);

            UserUtils.AddHistoryMoney(new BigNumber(5, 0));
            UserUtils.UpdateUserLevel();
            // 999 is still level 1.
            Assert.Equal(1, UserUtils.GetCurrentLevel().id);

            UserUtils.AddHistoryMoney(new BigNumber(1, 0));
            UserUtils.UpdateUserLevel();
            // Reaching exactly 1000 moves the rank to level 2.
            Assert.Equal(2, UserUtils.GetCurrentLevel().id);
            Assert.Equal(3, UserUtils.GetNextLevel().id);

            // One level a change; a fresh start places the rank at once.
            User.ReplaceHistoryMoney(new BigNumber(2, 4));
            // 2e12 is past several levels, but UpdateUserLevel moves only one, to level 3.
            UserUtils.UpdateUserLevel();
            Assert.Equal(3, UserUtils.GetCurrentLevel().id);
            // InitUserLevel places the rank at level 5 in one step.
            UserUtils.InitUserLevel();
            Assert.Equal(5, UserUtils.GetCurrentLevel().id);
        }

        [Fact]
        public void DoubleBuffDoublesOutputOnlyWhileItsTimeIsAhead()
        {
            var buff = new UserDoubleBuffReactiveSystem(Contexts.sharedInstance);
            var output = new OutputUpdateSystem(Contexts.sharedInstance);
            var monster = MonsterUtils.GetMonster(1);
            // The shop multiplier is set to one, so only the weight and the buff shape the output.
            MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Shop, BigNumber.one);
            MonsterUtils.UpdateWeight(1, 1);
            output.Execute();
            // Weight 1 gives 2 a second.
            Assert.Equal(2, D(monster.output.valuePerSecond));

            // A buff time in the past leaves the output at 2.
            User.ReplaceDoubleBuffTime(TimeUtil.now - 1);
            // The buff system has to run before the output update for the buff to reach
            // valuePerSecond.
            buff.Execute();
            output.Execute();
            Assert.Equal(2, D(monster.output.valuePerSecond));

            User.ReplaceDoubleBuffTime(TimeUtil.now + 60);
            buff.Execute();
            output.Execute();
            // A buff time that is still ahead doubles the output to 4.
            Assert.Equal(4, D(monster.output.valuePerSecond));
        }
    }
}
