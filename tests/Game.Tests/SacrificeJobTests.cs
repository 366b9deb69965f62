/*
 * Plays sacrifice, badges, offline reward, red dots, rank and the double buff end to end. It runs
 * the Player process with a seeded local save and a script of taps, typed text and waits, then
 * matches the text printed by each show. Seed builds the save that PlayerRun.SavedDataDir writes.
 * Shows splits the output so that shows[i] is the i-th show, and Dot picks one main tab's red-dot
 * line out of a show. Online tests start GameServer on a free port, pass its Url, and stop it in
 * finally. The waits give the game time to act before the next tap or show.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

using static Game.Tests.PlayerRun;

namespace Game.Tests
{
    /// <summary>Sacrifice, badges, offline reward, red dots, rank and double buff, played from the Player.</summary>
    public class SacrificeJobTests
    {
        // A local save of openId: money = history money, monster 1 at weight 1, saved secondsAgo; the newbie
        // and sacrifice guides done (they are other jobs); extra fields replace the save's.
        static string Seed(double money, int unit, int secondsAgo = 0, string openId = "local_player", JObject extra = null)
        {
            // Ten monsters, with only monster 1 unlocked at weight 1.
            var anims = new JArray(Enumerable.Range(1, 10).Select(i => new JObject { ["id"] = i, ["weight"] = i == 1 ? 1 : 0 }));
            // Money and history money hold the same value, so the sacrifice need and the soul
            // count follow from the money argument.
            var save = new JObject
            {
                ["openid"] = openId, ["user_id"] = openId, ["buff"] = 0, ["double_cd_time"] = 0, ["badge_info"] = "{}",
                ["money_tech_info"] = "", ["history_money_tech_info"] = "",
                ["money_count"] = money, ["money_unit"] = unit, ["history_money_count"] = money, ["history_money_unit"] = unit,
                ["anim_list"] = anims,
            };
            // Merge replaces fields of the same name, which lets a test set the buff, badges or
            // techs.
            if (extra != null) save.Merge(extra);
            return SavedDataDir(openId, new[] { 0, 2 }, save, secondsAgo);
        }

        // The red dot line of a main tab in one show.
        static string Dot(string show, string tab) =>
            Regex.Match(show, $"MainTab_{tab}\n(?:.*\n){{3}}\\s*(Image_red_dot.*)\n").Groups[1].Value;

        [Fact]
        public void J22_SacrificeGivesSoulsClearsTechsAndRestartsTheCoolDown()
        {
            // Techs 1 and 2 are held in both the current and the history lists before the
            // sacrifice.
            var dir = Seed(100, 4, extra: new JObject { ["money_tech_info"] = "1:1|2:1", ["history_money_tech_info"] = "1:1|2:1" });
            // Four shows: the tech tab, the sacrifice tab, the screen after the normal sacrifice,
            // and the tech tab again.
            var output = PlayerRun.Run(Offline, Login() + "tap MainTab_tech/Toggle_icon\nwait 0.3\nshow\n" +
                "tap MainTab_sacrifice/Toggle_icon\nwait 1.2\nshow\ntap Button_do_sacrifice\nwait 0.3\ntap Button_sacrifice_normal\n" +
                "wait 1.5\nshow\ntap Button_ok\ntap Button_do_sacrifice\ntap MainTab_tech/Toggle_icon\nwait 0.3\nshow\n", dir);
            var shows = Shows(output);
            // Held techs are not offered, so a price of 1 does not appear yet.
            Assert.DoesNotContain("Text_price \"1\"\n", shows[0]);
            // 100 at unit 4, which is 1e14, yields 47.434 souls, the same as in
            // SacrificeRuleTests.
            Assert.Contains("Text_next_soul_get \"47.434\"", shows[1]);
            Assert.Contains("Text_dialog \"献祭成功，产出提升至1.948倍\"", shows[2]);
            Assert.Contains("Text_current_soul \"47.434\"", shows[2]);
            // Right after the sacrifice the cool-down reads 00:00:5x.
            Assert.Matches("Text_time_preparing \"00:00:5\\d\"", shows[2]);
            // Now short of history money (4e14 needed) and cooling down: the button does nothing.
            Assert.Contains("Text_next_money_need \"300.000兆\"", shows[2]);
            Assert.Contains("no control Button_do_sacrifice", output);
            // The cleared techs come back at the history price (cost × 0.001).
            Assert.Contains("Text_price \"1\"\n", shows[3]);
            // Tech 1's price of 1000 shows as 1, and tech 2's price of 10000 shows as 10.
            Assert.Contains("Text_price \"10\"\n", shows[3]);
        }

        [Fact]
        public void J23_SuperSacrificeAfterTheAdGivesSuperSoulsAndItsBadge()
        {
            // The super option is chosen, and the ad runs first and prints verify:True.
            var output = PlayerRun.Run(Offline, Login() + "tap MainTab_sacrifice/Toggle_icon\nwait 1.2\ntap Button_do_sacrifice\n" +
                "wait 0.3\ntap Button_sacrifice_super\nwait 1.5\nshow\n", Seed(100, 4));
            Assert.Contains("verify:True", output);
            // A super sacrifice gives 47.434 × 1.1 = 52.177 souls: the normal gain plus a tenth of
            // it.
            Assert.Contains("Text_soul \"52.177\"", output);
            Assert.Contains("Text_dialog \"献祭成功，产出提升至2.043倍\"", output);
            Assert.Contains("Text_name \"天选之人\"", output);

            // Online the badge is drawn once the reply is applied, so the server's badge list does not drop it.
            var server = GameServer.Server.Start(PlayerRun.FreePort());
            try
            {
                // No --offline flag, so the Player talks to serverUrl. The openId s1 keeps this
                // save apart from the offline run's.
                output = PlayerRun.Run("--no-update-patch", Login("s1") + "tap MainTab_sacrifice/Toggle_icon\nwait 3\ntap Button_do_sacrifice\n" +
                    "wait 0.3\ntap Button_sacrifice_super\nwait 1.5\ntap Button_ok\ntap MainTab_badge/Toggle_icon\ntap Toggle_1\nwait 0.3\nshow\n",
                    Seed(100, 4, openId: "s1"), server.Url);
                // The badge row must be followed by Node_unlock, showing it as unlocked once the
                // server reply is applied.
                Assert.Matches("Text_name \"天选之人\"\n.*\n *Node_unlock\n", Shows(output)[0]);
            }
            finally
            {
                // Stopped in finally, so a failed assert still frees the port.
                server.Stop();
            }
        }

        [Fact]
        public void J24_AdSpeedUpEndsTheCoolDown()
        {
            // The first show comes after the sacrifice dialog is closed, and the second comes
            // after the ad.
            var output = PlayerRun.Run(Offline, Login() + "tap MainTab_sacrifice/Toggle_icon\nwait 1.2\ntap Button_do_sacrifice\n" +
                "wait 0.3\ntap Button_sacrifice_normal\nwait 1.5\ntap Button_ok\nwait 0.2\nshow\ntap Button_speedup_ad\nwait 1.2\nshow\n", Seed(100, 4));
            var shows = Shows(output);
            Assert.Matches("Text_time_preparing \"00:00:5\\d\"\n *Button_speedup_ad\n", shows[0]);
            Assert.Contains("verify:True", output);
            // After the ad, both the cool-down panel and the diamond button are gone.
            Assert.DoesNotContain("Panel_time_preparing", shows[1]);
            Assert.DoesNotContain("Button_speedup_diamond", shows[1]);
        }

        [Fact]
        public void J25_DiamondSpeedUpOnTheServerShowsTheCostAndSpendsDiamonds()
        {
            var server = GameServer.Server.Start(PlayerRun.FreePort());
            try
            {
                // After the first sync (5 s): sacrifice, the day's free (ad) speed-up, history money from the test dialog,
                // sacrifice again: now only diamonds speed up.
                var test = "tap MainTab_monsters/Toggle_icon\ntap Button_test\ntype input_param 2000000000\ntap Button_output\n";
                var output = PlayerRun.Run("--no-update-patch", Login("d1") + "tap MainTab_sacrifice/Toggle_icon\nwait 3\n" +
                    "tap Button_do_sacrifice\nwait 0.3\ntap Button_sacrifice_normal\nwait 1.5\ntap Button_ok\nwait 0.3\ntap Button_speedup_ad\nwait 0.5\n" +
                    test + test + test + test + "tap MainTab_sacrifice/Toggle_icon\nwait 1.2\ntap Button_do_sacrifice\nwait 0.3\n" +
                    "tap Button_sacrifice_normal\nwait 1.5\ntap Button_ok\nwait 0.3\ntap Button_speedup_diamond\nwait 0.5\nshow\ntap Button_ok\nwait 0.3\nshow\n" +
                    "tap Button_close\ntap MainTab_monsters/Toggle_icon\ntap Button_test\ntype input_param 500\ntap Panel_test/Button_diamond\nwait 0.5\n" +
                    "tap MainTab_sacrifice/Toggle_icon\ntap Button_speedup_diamond\nwait 0.5\ntap Button_ok\nwait 1.2\nshow\n" +
                    "tap MainTab_monsters/Toggle_icon\nwait 0.2\nshow\n", Seed(100, 4, openId: "d1"), server.Url);
                var shows = Shows(output);
                // The diamond speed-up costs 180.
                Assert.Contains("Text_cost \"× 180\"", shows[0]);
                // This first diamond attempt is refused.
                Assert.Contains("Text_msg \"钻石不足，无法加速\"", shows[1]);
                Assert.Contains("Text_msg \"加速成功\"", shows[2]);
                Assert.DoesNotContain("Panel_time_preparing", shows[2]);
                // The 500 diamonds from the test panel, less the 180 spent, leave 320.
                Assert.Contains("Text_diamond_num \"320\"", shows[3]);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void J26_UnlockingASecondMonsterEarnsABadgeThatDoublesOutput()
        {
            // Money of 5000 covers monster 2's unlock.
            var output = PlayerRun.Run(Offline, Login() + "wait 1.2\nshow\ntap ItemMonster-2/Panel_locked/Button_unlock\nwait 1.5\nshow\n",
                Seed(5000, 0));
            var shows = Shows(output);
            // Before the unlock no badge is held, so the badge tab's dot is hidden.
            Assert.Equal("Image_red_dot hidden", Dot(shows[0], "badge"));
            Assert.Matches("ItemMonster-1\n(.*\n)*? *Text_output_speed \"2\"", shows[0]);
            Assert.Contains("Text_name \"初识神兽\"", shows[1]);
            Assert.Equal("Image_red_dot", Dot(shows[1], "badge"));
            // The badge doubles monster 1's output speed from 2 to 4.
            Assert.Matches("ItemMonster-1\n(.*\n)*? *Text_output_speed \"4\"", shows[1]);
        }

        [Fact]
        public void J27_BadgePagesShowProgressAndTheRedDotClears()
        {
            // Badges 1 and 2 were seen before; 12 is still new.
            var dir = Seed(100, 4, extra: new JObject { ["badge_info"] = "{\"1\": true, \"2\": true, \"12\": true}" });
            // The new-badge list is written into the prefs file directly, after Seed, under the
            // local_player key.
            var prefs = JObject.Parse(File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));
            prefs["local_player_new_badge"] = new JArray("string", "12|");
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs.ToString());
            // Five shows: the main page, badge page 1 on opening the tab, then Toggle_2, Toggle_3
            // and Toggle_1.
            var output = PlayerRun.Run(Offline, Login() + "wait 1.2\nshow\ntap MainTab_badge/Toggle_icon\nwait 0.3\nshow\n" +
                "tap Toggle_2\nwait 2.2\nshow\ntap Toggle_3\nwait 0.3\nshow\ntap Toggle_1\nwait 0.3\nshow\n", dir);
            var shows = Shows(output);
            Assert.Equal("Image_red_dot", Dot(shows[0], "badge"));
            Assert.Contains("Text_name \"离线收获\"", shows[1]);
            Assert.Contains("Text_unlock_process \"1/10\"", shows[1]);
            // Opening the badge tab hides its dot.
            Assert.Equal("Image_red_dot hidden", Dot(shows[1], "badge"));
            // A new badge on page 2 shows Image_new three lines below its Node_unlock.
            Assert.Matches("Text_name \"小有积蓄\"\n.*\n *Node_unlock\n(.*\n){2} *Image_new\n", shows[2]);
            Assert.Contains("Text_unlock_process \"1/100\"", shows[2]);
            Assert.Equal("Image_red_dot hidden", Dot(shows[2], "badge"));
            // Badges 1 and 2 were seen before, so they show no Image_new.
            Assert.DoesNotMatch("Text_name \"(初识神兽|广告达人)\"\n.*\n *Node_unlock\n(.*\n){2} *Image_new\n", shows[3]);
            // Badge 12, which is in the new list, is marked new on page 1.
            Assert.Matches("Text_name \"天选之人\"\n.*\n *Node_unlock\n(.*\n){2} *Image_new\n", shows[4]);
        }

        [Fact]
        public void J28_AnHourAwayGivesTheOfflineReward()
        {
            // The save holds money 100 and was made 3600 seconds ago.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap Button_exit\nwait 1.5\nshow\n", Seed(100, 0, 3600));
            var shows = Shows(output);
            // An hour at 2 a second is 7200. The extra seconds of the run allow any value from
            // 7200 to 7229.
            Assert.Matches("OffLineRewardUIDialog\n *Text_time \"01:00:0\\d\"\n *Text_money \"72[0-2]\\d\"", shows[0]);
            Assert.DoesNotContain("OffLineRewardUIDialog", shows[1]);
            // After the dialog closes, money is 100 plus the reward plus output since then, hence
            // 73xx or 74xx.
            Assert.Matches("Text_coin_num \"7[34]\\d\\d", shows[1]);
        }

        [Fact]
        public void J29_TheAdDoublesTheOfflineReward()
        {
            // Badge 2 (watch an ad) already held: output 4 a second, unchanged by the ad.
            var output = PlayerRun.Run(Offline, Login() + "tap Button_bounds\nwait 0.5\nshow\ntap Button_know\nwait 1.5\nshow\n",
                Seed(100, 0, 3600, extra: new JObject { ["badge_info"] = "{\"2\": true}" }));
            var shows = Shows(output);
            Assert.Contains("verify:True", output);
            // 4 × 3600 = 14,400, doubled by the ad to 28,800, shown as 2.88x.
            Assert.Matches("OffLineResultUIDialog\n(.*\n)? *Text_count \"2.88\\d万\"", shows[0]);
            Assert.DoesNotContain("OffLineResultUIDialog", shows[1]);
            // The coin count adds that reward to the 100 already held.
            Assert.Matches("Text_coin_num \"2.89\\d万\"", shows[1]);
        }

        [Fact]
        public void J36_TechRedDotShowsWhileATechIsAffordableAndClears()
        {
            var output = PlayerRun.Run(Offline, Login() + "wait 1\nshow\ntap MainTab_tech/Toggle_icon\n" +
                "tap TechItemUITpl-0/Button_buy\nwait 2.2\nshow\n", Seed(1500, 0));
            var shows = Shows(output);
            // 1500 covers tech 1's price of 1000, so the tech dot shows while the sacrifice and
            // challenge dots stay hidden.
            Assert.Equal("Image_red_dot", Dot(shows[0], "tech"));
            Assert.Equal("Image_red_dot hidden", Dot(shows[0], "sacrifice"));
            Assert.Equal("Image_red_dot hidden", Dot(shows[0], "challenge"));
            // Once tech 1 is bought, 500 is left and the tech dot clears.
            Assert.Equal("Image_red_dot hidden", Dot(shows[1], "tech"));
        }

        [Fact]
        public void J37_RankRisesWhenHistoryMoneyPassesTheThreshold()
        {
            // History money of 500 starts at the first rank. The test dialog's output raises it
            // past the next threshold.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap Button_test\ntype input_param 1\ntap Button_output\nwait 0.2\nshow\n", Seed(500, 0));
            var shows = Shows(output);
            Assert.Contains("Text_user_level \"一重天一层\"", shows[0]);
            Assert.Contains("Text_user_level \"一重天二层\"", shows[1]);
        }

        [Fact]
        public void J41_DoubleBuffDoublesOutputWhileItLasts()
        {
            // The buff ends an hour from now, so it stays active for the whole run.
            var buff = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
            var output = PlayerRun.Run(Offline, Login() + "show\n", Seed(100, 0, extra: new JObject { ["buff"] = buff }));
            // Monster 1's 2 a second is doubled to 4.
            Assert.Matches("ItemMonster-1\n(.*\n)*? *Text_output_speed \"4\"", output);
            // 4 × 3600 = 14,400 an hour in the total.
            Assert.Contains("Text_total_output \"1.440万/小时\"", output);
        }
    }
}
