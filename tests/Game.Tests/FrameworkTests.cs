/*
 * Checks the game's framework code: BigNumber arithmetic, comparison and formatting, config table
 * loading, view loading, Lang lookups, client events and the Scheduler. Tests that drive frames
 * through Host run the boot or schedulers, wait in steps, and call Host.Reset in a finally block
 * so later tests start from a fresh host. Console output is captured and searched for "Error" or
 * "Exception", so a loader that only logs a problem still fails its test.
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
    public class FrameworkTests
    {
        // Assets/ is found from the current folder.
        public FrameworkTests() => Directory.SetCurrentDirectory(PlayerRun.Root);

        /// <summary>
        /// Console.Out is restored in finally, so output written after a throwing action still
        /// reaches the real console.
        /// </summary>
        static string Captured(Action action)
        {
            var old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(old); }
            return log.ToString();
        }

        /// <summary>
        /// The units must match exactly, so both values have to be normalized the same way; num is
        /// compared to 9 decimal places.
        /// </summary>
        static void Same(BigNumber expected, BigNumber actual)
        {
            Assert.Equal(expected.unit, actual.unit);
            Assert.Equal(expected.num, actual.num, 9);
        }

        [Fact]
        public void BigNumberArithmeticCarriesAndBorrowsUnits()
        {
            // 999 + 2 = 1001 becomes 1.001 at unit 1, so each unit step is a factor of 1000.
            Same(new BigNumber(1.001, 1), new BigNumber(999) + new BigNumber(2));
            Same(new BigNumber(999), new BigNumber(1, 1) - new BigNumber(1));
            Same(new BigNumber(6, 2), new BigNumber(2, 1) * new BigNumber(3, 1));
            Same(new BigNumber(2, 1), new BigNumber(500) * 4d);
            Same(new BigNumber(2, 1), new BigNumber(6, 2) / new BigNumber(3, 1));
            Same(new BigNumber(0.001), new BigNumber(1) / new BigNumber(1, 1));
            // Division by zero is expected to give unit int.MaxValue rather than throw.
            Assert.Equal(int.MaxValue, (new BigNumber(1) / 0d).unit);
            Same(new BigNumber(1.024, 1), BigNumber.Pow(new BigNumber(2), 10));
            // The test expects a negative exponent to give one.
            Same(BigNumber.one, BigNumber.Pow(new BigNumber(2), -1));
            Same(new BigNumber(1, 1), BigNumber.Sqrt(new BigNumber(1, 2)));
            Assert.Equal(6, BigNumber.Log10(new BigNumber(1, 2)), 9);
            Assert.Equal(3, BigNumber.Log(new BigNumber(8), 2).ToDouble(), 9);
            Assert.Equal(1.5e6, new BigNumber(1.5, 2).ToDouble());
        }

        [Fact]
        public void BigNumberComparesAcrossUnits()
        {
            Assert.True(new BigNumber(1, 1) > new BigNumber(999));
            Assert.True(new BigNumber(999) < new BigNumber(1, 1));
            Assert.True(new BigNumber(1000) == new BigNumber(1, 1));
            Assert.True(new BigNumber(1000) >= new BigNumber(1, 1));
            Assert.True(new BigNumber(5) <= new BigNumber(5));
            Assert.True(new BigNumber(5) != new BigNumber(6));
            Assert.False(new BigNumber(5) > new BigNumber(5));
        }

        [Fact]
        public void BigNumberFormatsWithChineseUnitsThenLetters()
        {
            Assert.Equal("100", new BigNumber(100).ToLocalizedString());
            Assert.Equal("1.449万", new BigNumber(14490).ToLocalizedString());
            // 12345678 is 1234.5678 ten-thousands, shown as 1234.56, so the extra digits are cut
            // rather than rounded.
            Assert.Equal("1234.56万", new BigNumber(12345678).ToLocalizedString());
            Assert.Equal("25亿", new BigNumber(2.5, 3).ToLocalizedString());
            Assert.Equal("3兆", new BigNumber(3, 4).ToLocalizedString());
            Assert.Equal("1.234aa", new BigNumber(1.2345, 5).ToLocalizedString());
            Assert.Equal("K", new BigNumber(1, 1).GetUnitName());
            Assert.Equal("$$Z", BigNumber.getUnitName(100000));
        }

        /// <summary>
        /// Assert.Same checks that GetConfig returns the very instance stored in ConfigMap, not an
        /// equal copy.
        /// </summary>
        static void Loads<K, V>(GameConfigManager<K, V> manager) where V : class, IGameConfig, new()
        {
            Assert.NotEmpty(manager.ConfigMap);
            var first = manager.ConfigMap.First();
            Assert.Same(first.Value, manager.GetConfig(first.Key));
        }

        [Fact]
        public void EveryConfigTableLoadsThroughItsManager()
        {
            MonsterConfigManager monsters = null;
            BreakthroughConfigManager breakthroughs = null;
            VersionConfig version = null;
            // All constructors run inside Captured, so anything they log is searched for "Error".
            var log = Captured(() =>
            {
                Loads(monsters = new MonsterConfigManager());
                Loads(breakthroughs = new BreakthroughConfigManager());
                Loads(new BadgeConfigManager());
                Loads(new BuffTypeConfigManager());
                Loads(new ChallengeConfigManager());
                Loads(new EffectParamConfigManager());
                Loads(new GuideDialogueConfigManager());
                Loads(new GuideOperationConfigManager());
                Loads(new MoneyTechConfigManager());
                Loads(new MonsterDisplayConfigManager());
                Loads(new PortraitConfigManager());
                Loads(new UserRankLevelConfigManager());
                version = new VersionConfig();
            });
            Assert.DoesNotContain("Error", log);
            Assert.Equal("九尾狐", monsters.GetConfig(1).name);
            // An unknown id gives null rather than throwing.
            Assert.Null(monsters.GetConfig(999));
            Assert.Equal(100, breakthroughs.GetConfig(1001).weight);
            Assert.True(version.version > 0);
        }

        [Fact]
        public void EveryRegisteredViewLoadsWithEveryBoundName()
        {
            var progress = new List<float>();
            bool finished = false;
            try
            {
                var log = Captured(() =>
                {
                    // The Player's start loads them once; then load them all again through the same call.
                    PlayerRun.BootInProcess();
                    CommonAssetLoaderManager.Instance.LoadModules(() => finished = true, progress.Add);
                    // The wait is at most 50 steps of 0.1 and stops as soon as the completion
                    // callback sets finished.
                    for (int i = 0; i < 50 && !finished; i++) Host.Wait(0.1f);
                });
                // The captured log becomes the failure message when loading never finished.
                Assert.True(finished, log);
                Assert.Equal(1f, progress.Last());
                Assert.True(progress.Count > 30);
                Assert.DoesNotContain("Error", log);
                Assert.DoesNotContain("Exception", log);
            }
            finally
            {
                Host.Reset();
            }
        }

        [Fact]
        public void LangLooksUpKeysAndReplacesPairs()
        {
            Assert.Equal("小时", Lang.Get("HOUR"));
            Assert.Equal("NO_SUCH_KEY", Lang.Get("NO_SUCH_KEY"));
            Assert.Equal("九尾狐·第一次突破", Lang.Get("BREAKTHROUGH_NAME", "{name}", "九尾狐", "{level}", "一"));
            // Values may be non-strings such as 50, and a trailing placeholder with no value is
            // skipped.
            Assert.Equal("全部神兽体重达到50斤", Lang.Get("ENTIRE_CHALLENGE_TARGET", "{weight}", 50, "{unpaired}"));
            // A missing key gives the key itself, even when replacement pairs are passed.
            Assert.Equal("NO_SUCH_KEY", Lang.Get("NO_SUCH_KEY", "{weight}", 50));
        }
        [Fact]
        public void ClientEventsReachEveryHandlerWhileOneDetachesItselfAndOnceHandlersRunOnce()
        {
            var calls = new List<string>();
            Action<object> self = null, once = d => calls.Add("once"), other = d => calls.Add("other");
            // This handler detaches itself during dispatch, yet the handlers attached after it
            // still run in that same Update.
            self = d => { calls.Add("self"); ClientEventManager.Instance.Detach("TEST_EVENT", self); };
            ClientEventManager.Instance.Attach("TEST_EVENT", self);
            ClientEventManager.Instance.Attach("TEST_EVENT", once, true);
            ClientEventManager.Instance.Attach("TEST_EVENT", other);
            ClientEventManager.Instance.Update("TEST_EVENT");
            ClientEventManager.Instance.Update("TEST_EVENT");
            ClientEventManager.Instance.Detach("TEST_EVENT", other);
            // Expected order: the first Update runs self, once and other, and the second runs only
            // other. The last Detach leaves the singleton without this test's handlers.
            Assert.Equal(new[] { "self", "once", "other", "other" }, calls);
        }

        [Fact]
        public void SchedulerWaitsTheDelayThenRepeatsEachPeriod()
        {
            int every, delayed;
            every = delayed = 0;
            try
            {
                var scheduler = Scheduler.Instance;
                Host.Frame();
                // Interval 0: the delay is the period (as the red dots use it).
                scheduler.CreateScheduler("every", () => every++, 0f, 0, 0.5f);
                // First call after the delay, then every interval (as the syncs use it).
                scheduler.CreateScheduler("delayed", () => delayed++, 0.2f, 0, 0.7f);
                // Trace for the first 0.35: "every" first fires at 0.5 and "delayed" first fires
                // at 0.7, so both counters are still zero.
                Host.Wait(0.35f);
                Assert.Equal((0, 0), (every, delayed));
                Host.Wait(0.85f);
                // At 1.2 in all, "every" has fired at 0.5 and 1.0 (2 calls) and "delayed" at 0.7,
                // 0.9 and 1.1 (3 calls).
                Assert.Equal((2, 3), (every, delayed));
                scheduler.Remove("every");
                scheduler.RegisterSecond("delayed", () => delayed += 10);
                Host.Wait(0.6f);
                // The 0.2 repeat of "delayed" adds nothing after RegisterSecond under the same
                // name, and the new handler has not run within 0.6.
                Assert.Equal((2, 3), (every, delayed));
            }
            finally
            {
                Host.Reset();
            }
        }
    }
}
