/*
 * Checks the monster rules by calling the game's utilities and ECS systems directly in this
 * process, then reading entity components and user money. xUnit runs the constructor before every
 * test, so each test starts with the x1 feeder unlocked and no money, and must add the money it
 * spends. Each test then changes weights, money, techs and challenges step by step. Every asserted
 * number depends on the calls made before it in that test. Costs, multipliers and rates are
 * compared as doubles to a fixed number of decimals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belsaro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules under monsters, feeding, techs and challenges, on the game's own classes.</summary>
    public class MonsterRuleTests : GameWorld
    {
        public MonsterRuleTests()
        {
            Contexts.sharedInstance.game.SetFeeder(new FeederOption { type = FeederType.One, feedTimes = 1, showText = "1", unlocked = true });
            User.ReplaceMoney(BigNumber.zero);
        }

        /// <summary>
        /// Looks the entity up again on each call rather than holding one reference across steps.
        /// </summary>
        static GameEntity M(int id) => MonsterUtils.GetMonster(id);
        /// <summary>
        /// One output multiplier of a monster, chosen by type, as a double so it can be compared
        /// with an expected factor.
        /// </summary>
        static double Mult(int id, OutputValueMultiplierType type) => D(M(id).outputValueMultipliers.multipliers[type]);

        [Fact]
        public void FeedCostGrowsWithWeightMaxFeedsWhatMoneyBuysAndShortMoneySpendsNothing()
        {
            // At weight 0 a single feed costs the base price of 10.
            Assert.Equal(10, D(MonsterUtils.CalculateCost(1, 1)), 9);
            MonsterUtils.UpdateWeight(1, 1);
            // baseCost × cost_add^weight × (cost_add^t − 1)/(cost_add − 1)
            Assert.Equal(10.5, D(MonsterUtils.CalculateCost(1, 1)), 9);
            // Ten feeds at weight 1 give the geometric sum of ten successive prices: 10.5 ×
            // (1.05^10 − 1) / 0.05 ≈ 10.5 × 12.578 ≈ 132.07.
            Assert.Equal(10 * 1.05 * (Math.Pow(1.05, 10) - 1) / 0.05, D(MonsterUtils.CalculateCost(1, 10)), 6);
            MonsterUtils.UpdateFeedCostMultipliers(1, FeedCostMultiplierType.Tech, 0.9);
            // The tech multiplier scales the whole price: 10.5 × 0.9 = 9.45.
            Assert.Equal(9.45, D(MonsterUtils.CalculateCost(1, 1)), 9);
            // Set back to 1 so the feeds below are priced without the discount.
            MonsterUtils.UpdateFeedCostMultipliers(1, FeedCostMultiplierType.Tech, 1);

            // Max: the most feeds the money pays for.
            var money = new BigNumber(1000);
            // With 1000 money at weight 1, 35 feeds cost 10.5 × (1.05^35 − 1) / 0.05 ≈ 948.36,
            // while 36 would cost about 1006, which is over the money.
            int max = MonsterUtils.CalculateFeedTimesMax(1, money);
            Assert.Equal(35, max);
            Assert.True(MonsterUtils.CalculateCost(1, max) <= money && MonsterUtils.CalculateCost(1, max + 1) > money);

            User.ReplaceMoney(money);
            FeederUtils.ChangeFeederType(FeederType.Max);
            // With the Max feeder, UpdateFeedCost stores the affordable count in feedCost.times,
            // and Feed then uses that count.
            MonsterUtils.UpdateFeedCost(1);
            Assert.Equal(35, M(1).feedCost.times);
            Assert.True(MonsterUtils.Feed(1));
            // Weight 1 plus the 35 feeds.
            Assert.Equal(36, M(1).weight.value);
            // What remains is 1000 − 948.363 = 51.637.
            Assert.Equal(1000 - 948.363, D(UserUtils.GetMoney()), 3);
            // Max with too little money for one feed still prices one.
            User.ReplaceMoney(new BigNumber(1));
            MonsterUtils.UpdateFeedCost(1);
            Assert.Equal(1, M(1).feedCost.times);

            // Not enough money: nothing is spent; exactly the price: it is all spent.
            FeederUtils.ChangeFeederType(FeederType.One);
            // Back to one feed. The stored price is now for weight 36 and is far above the 1 money
            // left.
            MonsterUtils.UpdateFeedCost(1);
            var price = M(1).feedCost.cost;
            Assert.False(MonsterUtils.Feed(1));
            // A failed feed changes neither the weight of 36 nor the money of 1.
            Assert.Equal((36, 1.0), (M(1).weight.value, D(UserUtils.GetMoney())));
            User.ReplaceMoney(price);
            Assert.True(MonsterUtils.Feed(1));
            // Paying exactly the price leaves money at 0 and adds one weight.
            Assert.Equal((37, 0.0), (M(1).weight.value, D(UserUtils.GetMoney())));
            MonsterUtils.UpdateFeedCost(2);
            // Money is 0 here, so the unlock is refused.
            Assert.False(MonsterUtils.Unlock(2));
            User.ReplaceMoney(new BigNumber(1001));
            Assert.True(MonsterUtils.Unlock(2));
            // The unlock leaves 1 of the 1001, so it cost 1000, and it puts monster 2 at weight 1.
            // Rounding to 9 places drops the floating-point noise.
            Assert.Equal((1, 1.0), (M(2).weight.value, Math.Round(D(UserUtils.GetMoney()), 9)));
        }

        [Fact]
        public void FeederCyclesThroughTheUnlockedOptions()
        {
            // x10 unlocks with monster 6, x100 after two sacrifices.
            MonsterUtils.UpdateWeight(6, 1);
            // Two sacrifices are recorded; the other fields stay zero.
            User.AddSacrificeInfo(2, 0, 0, 0, 0, 0);
            // Initialize reads the unlock conditions again, so it has to come after the weight and
            // sacrifice changes.
            FeederUtils.Initialize();
            FeederUtils.ChangeFeederType(FeederType.One);
            // Select is lazy: each ChangeToNextFeederType call runs only when ToArray reads the
            // next item, so there is one step per text that is read.
            var seen = Enumerable.Range(0, 4).Select(_ => { FeederUtils.ChangeToNextFeederType(); return FeederUtils.feederEntity.feeder.option.showText; });
            // After Max, the fourth step wraps back to the x1 option.
            Assert.Equal(new[] { "10", "100", "最大", "1" }, seen.ToArray());
        }

        [Fact]
        public void TechsMultiplyOutputAndFeedCostAndOneKeyBuysInOrderUntilMoneyRunsOut()
        {
            // Tech state is reset first, and the list below is then built with monster 1 unlocked
            // by its weight.
            TechUtils.Initialize();
            MonsterUtils.UpdateWeight(1, 1);
            var remaining = new List<MoneyTechConfig>();
            // Fills the list passed by ref with the techs that have not been bought yet.
            TechUtils.GetRemainingTechList(ref remaining);
            // Techs of locked monsters are not listed.
            Assert.Equal(new[] { 1, 2, 4, 6, 8 }, remaining.Select(c => c.id).Take(5));

            // Not enough money: nothing.
            User.ReplaceMoney(new BigNumber(999));
            // 999 is one short of tech 1's price of 1000, as the 1500 − 500 below shows.
            TechUtils.UnlockTech(MoneyTechConfig.Get(1));
            Assert.Empty(UserUtils.GetTechList());

            // Tech 1: monster 1 output × 2, the multiplier made from the one number 2.
            User.ReplaceMoney(new BigNumber(1500));
            TechUtils.UnlockTech(MoneyTechConfig.Get(1));
            var tech = M(1).outputValueMultipliers.multipliers[OutputValueMultiplierType.Tech];
            Assert.Equal((2.0, 0), (tech.num, tech.unit));
            Assert.Equal(500, D(UserUtils.GetMoney()), 9);
            // Buying a tech that is already owned charges nothing.
            TechUtils.UnlockTech(MoneyTechConfig.Get(1));
            Assert.Equal(500, D(UserUtils.GetMoney()), 9);

            // Tech 4 (buff 300, 0.1): every feed cost × 0.9.
            User.ReplaceMoney(new BigNumber(2, 2));
            // BigNumber(2, 2) is 2e6 money. The 0.9 discount then shows in monster 2's total, so
            // it is not limited to one monster.
            TechUtils.UnlockTech(MoneyTechConfig.Get(4));
            Assert.Equal(0.9, MonsterUtils.GetFeedCostMultiplierTotal(2), 9);

            // One key: in list order, stopping at the first unaffordable one (tech 6 costs 1e8).
            TechUtils.ClearTech();
            // Tech 1 was bought before, so after ClearTech its price is the history price: 1000 ×
            // 0.001 = 1.
            Assert.Equal(1, D(TechUtils.GetTechPrice(MoneyTechConfig.Get(1))), 9);
            // BigNumber(5, 2) is 5e6, as the money check below shows.
            User.ReplaceMoney(new BigNumber(5, 2));
            remaining.Clear();
            TechUtils.GetRemainingTechList(ref remaining);
            // Buys techs 1, 2 and 4 for 1, 10000 and 1000, then stops at tech 6.
            TechUtils.UnlockTechList(remaining);
            Assert.Equal(new[] { 1, 2, 4 }, UserUtils.GetTechList());
            Assert.Equal(5e6 - 1 - 10000 - 1000, D(UserUtils.GetMoney()), 6);
            // Monster 1's tech multiplier reaches 4 after the techs are bought again.
            Assert.Equal(4, Mult(1, OutputValueMultiplierType.Tech), 9);
            // Tech 4's 0.9 discount applies to monster 1 as well.
            Assert.Equal(0.9, MonsterUtils.GetFeedCostMultiplierTotal(1), 9);
        }

        [Fact]
        public void ChallengesCompleteByWeightUpToTheBreakthroughLevelAndBreakthroughOpensTheNext()
        {
            ChallengeUtils.Initialize();
            var completed = new List<int>();
            // The event data is read as the list of completed configs, and the ids are collected
            // in the order they are raised.
            Action<object> onComplete = data => completed.AddRange(((IEnumerable<ChallengeConfig>)data).Select(c => c.id));
            // The handler is attached to a shared singleton. The finally block detaches it, so
            // later tests get no stray handler.
            ClientEventManager.Instance.Attach("CHALLENGE_COMPLETE", onComplete);
            try
            {
                MonsterUtils.UpdateWeight(1, 215);
                // Changing the weight alone completes nothing; this call is what checks the
                // challenges.
                ChallengeUtils.OnMonsterWeightChange(1);
                // Only the level-1 challenges count before the first breakthrough.
                Assert.Equal(new[] { 1001, 1002, 1003, 1004 }, completed);
                // Four completed challenges give a rate of 16 = 2^4.
                Assert.Equal(16, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(1)), 9);
                    Assert.True(ChallengeUtils.IsMonsterAbleToBreakthrough(M(1)));

                // Breakthrough: level + 1, its ×2, and the level-2 challenges the weight already meets.
                Assert.True(ChallengeUtils.DoBreakthrough(1));
                Assert.Equal(1, M(1).GetBreakthroughLevel());
                // Called after the level changes, so that the level-2 challenges already met by
                // weight 215 are checked.
                ChallengeUtils.OnMonsterBreakthroughLevelChanged(M(1));
                Assert.Equal(512, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(1)), 9);
                Assert.Equal(9, ChallengeUtils.GetFinishedChallengesCount());

                // Not all challenges of the level done: no breakthrough.
                MonsterUtils.UpdateWeight(2, 60);
                ChallengeUtils.OnMonsterWeightChange(2);
                // Monster 2 at weight 60 has not finished every challenge of its level, so the
                // call returns false and its level stays 0.
                Assert.False(ChallengeUtils.DoBreakthrough(2));
                Assert.Equal(0, M(2).GetBreakthroughLevel());
                // A lighter monster loses the challenges it no longer meets.
                Assert.Equal(4, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(2)), 9);
                // Dropping the weight from 60 to 30 loses a challenge, and the rate halves from 4
                // to 2.
                MonsterUtils.UpdateWeight(2, 30);
                ChallengeUtils.OnMonsterWeightChange(2);
                Assert.Equal(2, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(2)), 9);

                // Entire challenges go by the thinnest monster and raise every monster.
                completed.Clear();
                // Math.Max keeps monsters 1 and 2 at their heavier weights and lifts the rest to
                // 10, so the thinnest monster weighs 10.
                for (int i = 1; i <= 10; i++) MonsterUtils.UpdateWeight(i, Math.Max(M(i).weight.value, 10));
                // Reporting a change on monster 3 also checks the entire challenges, and only
                // challenge 1 is raised.
                ChallengeUtils.OnMonsterWeightChange(3);
                Assert.Equal(new[] { 1 }, completed);
                // Queried with id 0, the next challenge needs weight 25.
                Assert.Equal(25, ChallengeUtils.GetMonsterNextChallenge(0).weight);
                // Monster 3 at weight 10 has only the entire challenge's ×2.
                Assert.Equal(2, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(3)), 9);
                // Monster 1 goes from 512 to 1024 with the same ×2.
                Assert.Equal(1024, D(ChallengeUtils.GetMonsterOutputValueChallengeRate(1)), 9);
            }
            finally
            {
                ClientEventManager.Instance.Detach("CHALLENGE_COMPLETE", onComplete);
            }
        }

        [Fact]
        public void EachOutputCycleOfAnUnlockedMonsterAddsItsOutputValue()
        {
            var contexts = Contexts.sharedInstance;
            // The systems are built over the shared contexts, and nothing runs until Execute is
            // called.
            var update = new OutputUpdateSystem(contexts);
            var challenges = new ChallengeReactiveSystem(contexts);
            var proceed = new OutputProceedSystem(contexts);
            var output = new OutputSystem(contexts);
            ChallengeUtils.Initialize();
            // Every monster gets an output-progress component, locked ones included, so the
            // proceed system has something to advance.
            for (int i = 1; i <= 10; i++) MonsterUtils.CreateOutputProceedIfNeeded(i);
            MonsterUtils.UpdateWeight(1, 30);
            MonsterUtils.UpdateWeight(2, 1);
            ChallengeUtils.OnMonsterWeightChange(1);
            // The challenge multipliers must be applied before the update system computes output.
            challenges.Execute();
            update.Execute();

            // baseAdd × weight × multipliers, every base_time seconds.
            Assert.Equal(2 * 30 * 2, D(M(1).output.value), 9);
            Assert.Equal(200, D(M(2).output.value), 9);
            Assert.Equal(2, M(2).output.time, 9);

            User.ReplaceMoney(new BigNumber(5));
            // Progress is set by hand instead of waiting. Monster 1's 1.0 completes its cycle, and
            // monster 2's 1.5 is still below its 2-second cycle.
            M(1).ReplaceOutputProceed(1.0);
            M(2).ReplaceOutputProceed(1.5);
            M(3).ReplaceOutputProceed(9.0);
            // Proceed must run before Output, which pays out the monsters that are ready.
            proceed.Execute();
            output.Execute();
            // Monster 1's cycle is over, monster 2's not yet, locked monster 3 never produces.
            Assert.Equal(5 + 120, D(UserUtils.GetMoney()), 9);
            // A paid cycle starts again from 0.
            Assert.Equal(0, M(1).outputProceed.proceededTime);
            Assert.False(M(3).isOutputReady);
            // History money counts only the 120 earned, not the starting 5.
            Assert.Equal(120, D(UserUtils.GetHistoryMoney()), 9);
        }
    }
}
