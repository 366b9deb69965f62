/*
 * Plays monster unlocking, feeding, the feeder, folding cards, techs, challenges, the nebula pages
 * and breakthroughs through the Player. Each test seeds a local save with money, weights and
 * breakthrough levels, runs a command script and reads values back from the printed screens. Card
 * cuts one monster's card out of a show, Text pulls a quoted value by name, and Money turns a
 * shown amount into a number. Expected outputs follow from the seeded weights, for example 2 a
 * second per 斤 for monster 1 and 200 per 斤 for monster 2. One test seeds its money and sacrifices
 * on a local game server instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

using static Game.Tests.PlayerRun;

namespace Game.Tests
{
    /// <summary>Monsters, feeding, techs and challenges, played from the Player.</summary>
    public class MonsterJobTests
    {
        // A data folder whose guides are done (other jobs) and, given weights, whose local save holds that
        // money (num × 1000^unit), those monster weights and breakthrough levels, saved just now; the monsters
        // after them are missing from it, as from a reply that lacks them. It has no badge info, so no badge
        // (another job) multiplies the outputs checked here.
        static string Seed(double money = 0, int unit = 0, string openId = "local_player", int[] breakthroughs = null, params int[] weights)
        {
            // With no weights there is no save; otherwise monster i gets weights[i-1], and its
            // breakthrough level when the array is long enough, else 0.
            var save = weights.Length == 0 ? null : new JObject
            {
                ["money_count"] = money, ["money_unit"] = unit, ["history_money_count"] = money, ["history_money_unit"] = unit,
                ["money_tech_info"] = "", ["history_money_tech_info"] = "",
                ["anim_list"] = new JArray(Enumerable.Range(1, weights.Length).Select(i => new JObject { ["id"] = i, ["weight"] = weights[i - 1],
                    ["breakthrough_level"] = i <= (breakthroughs?.Length ?? 0) ? breakthroughs[i - 1] : 0 })),
            };
            // Guides 0, 1 and 2 are marked done, so no guide covers the screens tested here.
            return SavedDataDir(openId, new[] { 0, 1, 2 }, save);
        }

        // The monster card of that id in one show.
        static string Card(string show, int id) => Regex.Match(show, $"ItemMonster-{id}\n(.*?)(ItemMonster-|Pool_monster_item)", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>
        /// The name is used as a regex, and Singleline lets patterns such as
        /// "TechItemUITpl-0\n.*?Text_price" span lines. A missing name gives an empty string.
        /// </summary>
        static string Text(string part, string name) => Regex.Match(part, name + " \"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;

        // The shown money: plain, 万 (1e4) or 亿 (1e8).
        static double Money(string show)
        {
            var t = Text(show, "Text_coin_num");
            // Both suffixes are trimmed, then the number is scaled: "1.449万" becomes 1.449 × 1e4 =
            // 14490.
            return double.Parse(t.TrimEnd('万', '亿')) * (t.EndsWith("万") ? 1e4 : t.EndsWith("亿") ? 1e8 : 1);
        }

        [Fact]
        public void J10_MoneyRisesEachOutputCycleOfTheUnlockedMonsters()
        {
            // Weights 1 and 1 with no money.
            var output = PlayerRun.Run(Offline, Login() + "show\nwait 2.1\nshow\nwait 2.1\nshow\n", Seed(0, 0, weights: new[] { 1, 1 }));
            var shows = Shows(output);
            Assert.Equal("2", Text(Card(shows[0], 1), "Text_output_speed"));
            Assert.Equal("200", Text(Card(shows[0], 2), "Text_output_speed"));
            // Monster 1 gives 2 a second, monster 2 200 every 2 seconds.
            Assert.InRange(Money(shows[1]) - Money(shows[0]), 202, 406);
            Assert.InRange(Money(shows[2]) - Money(shows[1]), 202, 406);
        }

        [Fact]
        public void J11_UnlockingAMonsterCostsItsPriceAndStartsItsOutput()
        {
            // Monster 2 is tapped first, before any money is spent, to show that its price alone
            // blocks it.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap ItemMonster-2/Panel_locked/Button_unlock\n" +
                "tap ItemMonster-1/Panel_locked/Button_unlock\nwait 0.8\nshow\n", Seed());
            var shows = Shows(output);
            Assert.Equal("10", Text(Card(shows[0], 1), "Text_btn_unlock_price"));
            Assert.Contains("Button_unlock interactable=false", Card(shows[0], 2));
            // Too little money for monster 2 (1000): its button does nothing.
            Assert.Contains("no control ItemMonster-2/Panel_locked/Button_unlock", output);
            var card = Card(shows[1], 1);
            Assert.Equal("九尾狐", Text(card, "Text_monster_name"));
            Assert.Equal("1斤", Text(card, "Text_monster_weight"));
            Assert.Equal("2", Text(card, "Text_output_speed"));
            // The starting 100 less the price of 10 is 90; the 0.8 s wait adds up to about 2 of
            // output.
            Assert.InRange(Money(shows[1]), 90, 92);
        }

        [Fact]
        public void J12_FeedingAddsWeightAndRaisesPriceAndOutputAndShortMoneySpendsNothing()
        {
            var output = PlayerRun.Run(Offline, Login() + "show\ntap ItemMonster-1/Panel_unlocked/Button_feed\n" +
                "tap ItemMonster-2/Panel_unlocked/Button_feed\nwait 0.2\nshow\ntap ItemMonster-2/Panel_unlocked/Button_feed\nwait 0.2\nshow\n",
                Seed(1.5, 1, weights: new[] { 1, 1 }));
            var shows = Shows(output);
            Assert.Equal("10.500", Text(Card(shows[0], 1), "Text_btn_feed_price"));
            Assert.Equal("1050", Text(Card(shows[0], 2), "Text_btn_feed_price"));
            var one = Card(shows[1], 1);
            Assert.Equal("2斤", Text(one, "Text_monster_weight"));
            Assert.Equal("11.024", Text(one, "Text_btn_feed_price"));
            Assert.Equal("4", Text(one, "Text_output_speed"));
            Assert.Equal("1102.50", Text(Card(shows[1], 2), "Text_btn_feed_price"));
            // The two feeds cost 10.5 + 1050 = 1060.5, and output during the wait narrows the net
            // drop.
            Assert.InRange(Money(shows[0]) - Money(shows[1]), 850, 1061);
            // Left with about 440, short of 1102.5: the button is off and nothing is fed or spent.
            Assert.Contains("Button_feed interactable=false", Card(shows[1], 2));
            Assert.Contains("no control ItemMonster-2/Panel_unlocked/Button_feed", output);
            Assert.Equal("2斤", Text(Card(shows[2], 2), "Text_monster_weight"));
        }

        [Fact]
        public void J13_FeederCyclesOneToMaxSkippingLockedOptionsAndPricesFollow()
        {
            // The feeder is tapped twice: from x1 to max, then from max back to x1.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap UI_feeder/Button_feed\nwait 0.1\nshow\ntap UI_feeder/Button_feed\nwait 0.1\nshow\n",
                Seed(1000, 0, weights: new[] { 1 }));
            var shows = Shows(output);
            Assert.Equal(("x", "1"), (Text(shows[0], "Text_feed_times_symbol"), Text(shows[0], "Text_feed_times")));
            // x10 (monster 6 locked) and x100 (no sacrifices) are skipped: max feeds what 1000 buys.
            Assert.Equal(("", "最大"), (Text(shows[1], "Text_feed_times_symbol"), Text(shows[1], "Text_feed_times")));
            // As many feeds as the money (1000 and what was produced meanwhile) buys.
            Assert.Matches("^喂养3\\d次$", Text(Card(shows[1], 1), "Text_btn_feed_times"));
            // The shown price for all those feeds is close to the 1000 available.
            Assert.InRange(double.Parse(Text(Card(shows[1], 1), "Text_btn_feed_price")), 900, 1100);
            Assert.Equal(("x", "1"), (Text(shows[2], "Text_feed_times_symbol"), Text(shows[2], "Text_feed_times")));
        }

        [Fact]
        public void J14_CardsFoldAndExpand()
        {
            // An expanded card's monster field renders while its card is in view.
            static bool Renders(string show, int id) => Regex.IsMatch(show, $"MonsterField2D-{id}\n(?:      .*\n)*?      Mount_field_effect");
            // Card 1 is folded, then monster 3 (locked) and monster 2 are tapped.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap ItemMonster-1/Button_fold_expand\nwait 0.2\nshow\n" +
                "tap ItemMonster-3/Button_fold_expand\ntap ItemMonster-2/Button_fold_expand\nwait 0.2\nshow\n", Seed(0, 0, weights: new[] { 1, 1 }));
            var shows = Shows(output);
            Assert.True(Renders(shows[0], 1));
            Assert.DoesNotContain("Mount_field_effect", shows[1]);
            // Expanding scrolls to the tapped card.
            Assert.True(Renders(shows[2], 2));
            Assert.False(Renders(shows[2], 1));
            // Locked monster 3's card does not expand or fold.
            Assert.Equal(2, Regex.Matches(output, "switchMonster.mp3").Count);
        }

        [Fact]
        public void J15_FullWeightBarOpensTheChallengePageOnThatMonster()
        {
            // Monster 1 is tapped first, then monster 3, then monster 2, which opens the page.
            var output = PlayerRun.Run(Offline, Login() + "tap ItemMonster-1/Panel_bar/Panel_progress_weight/Button_progress_weight\n" +
                "tap ItemMonster-3/Panel_bar/Panel_progress_weight/Button_progress_weight\n" +
                "tap ItemMonster-2/Panel_bar/Panel_progress_weight/Button_progress_weight\nwait 0.3\nshow\n",
                Seed(0, 0, breakthroughs: new[] { 0, 0, 9 }, weights: new[] { 10, 110, 5000 }));
            // Monster 1 (10 of 25) has no full bar to tap, nor monster 3, past its last challenge and short of
            // its next breakthrough.
            Assert.Contains("no control ItemMonster-1/Panel_bar/Panel_progress_weight/Button_progress_weight", output);
            Assert.Contains("no control ItemMonster-3/Panel_bar/Panel_progress_weight/Button_progress_weight", output);
            var show = Shows(output)[0];
            Assert.Contains("MainPage_challenge", show);
            // The page opened on monster 2, whose breakthrough name is shown.
            Assert.Equal("螣蛇·第一次突破", Text(show, "Text_breakthrough_name"));
        }

        [Fact]
        public void J16_BuyingATechSpendsItsPriceLeavesTheListAndMultipliesOutput()
        {
            // The first tech is bought, then the next one, and then the third tech and the one-key
            // button are tried.
            var output = PlayerRun.Run(Offline, Login() + "tap MainTab_tech/Toggle_icon\nwait 0.3\nshow\ntap TechItemUITpl-0/Button_buy\nwait 0.7\nshow\n" +
                "tap TechItemUITpl-0/Button_buy\nwait 0.7\nshow\ntap TechItemUITpl-0/Button_buy\ntap Button_one_key_unlock\n",
                Seed(11.5, 1, weights: new[] { 1 }));
            var shows = Shows(output);
            Assert.Equal("1000", Text(shows[0], "TechItemUITpl-0\n.*?Text_price"));
            // 2 a second × 3600 = 7200 an hour.
            Assert.Equal("7200/小时", Text(shows[0], "Text_total_output"));
            Assert.Equal("全体神兽", Text(shows[1], "Text_desc_part1"));
            // The first tech doubles the total: 14400 an hour, shown as 1.440万.
            Assert.Equal("1.440万/小时", Text(shows[1], "Text_total_output"));
            // The drop is the 1000 price less the little produced meanwhile.
            Assert.InRange(Money(shows[0]) - Money(shows[1]), 950, 1000);
            Assert.Equal("喂养花费-10%", Text(shows[2], "Text_desc_part2"));
            // The second tech doubles it again, to 28800 an hour.
            Assert.Equal("2.880万/小时", Text(shows[2], "Text_total_output"));
            // Too dear (100万) cannot be bought; one key needs three sacrifices.
            Assert.Contains("no control TechItemUITpl-0/Button_buy", output);
            Assert.Contains("no control Button_one_key_unlock", output);
        }

        [Fact]
        public async Task J17_OneKeyBuysAffordableTechsInOrderAfterThreeSacrifices()
        {
            var server = GameServer.Server.Start(PlayerRun.FreePort());
            try
            {
                const string id = "m17";
                // The server's user, as its own sync would leave it: three sacrifices and 1.5亿.
                using (var http = new HttpClient())
                {
                    // 150 in unit 2 is 150 × 1000² = 1.5e8.
                    var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["user_attr"] = "{\"sacrifice_times\":3,\"money_count\":150,\"money_unit\":2}" });
                    (await http.PostAsync(server.Url + "game/api/sys/sync/sync_data_to_server_v130?openid=" + id, form)).EnsureSuccessStatusCode();
                }
                // Monster 1 is unlocked before one key is pressed, and the seed gives no save of
                // its own.
                var output = PlayerRun.Run("--no-update-patch", Login(id) + "tap ItemMonster-1/Panel_locked/Button_unlock\nwait 0.8\n" +
                    "tap MainTab_tech/Toggle_icon\nwait 0.3\ntap Button_one_key_unlock\nwait 0.5\nshow\n", Seed(openId: id), server.Url);
                var show = Shows(output)[0];
                // Techs 1, 2, 4 and 6 (1000 + 1万 + 100万 + 1亿) bought; tech 8 (100亿) is too dear.
                Assert.Equal("献祭", Text(show, "TechItemUITpl-0\n.*?Text_desc_part1"));
                // 1.5e8 less 10 for the unlock and 1000 + 1e4 + 1e6 + 1e8 for the techs leaves
                // 48,988,990, about 4.899e7.
                Assert.InRange(Money(show), 4.88e7, 4.95e7);
            }
            finally
            {
                server.Stop();
            }
        }

                /// <summary>
                /// Both monsters stand at 24 斤 with 15000 money, so one feed each brings them to 25
                /// 斤.
                /// </summary>
                [Fact]
        public void J18_ReachingAChallengeWeightShowsItsToastAndRaisesOutput()
        {
            var output = PlayerRun.Run(Offline, Login() + "show\ntap ItemMonster-1/Panel_unlocked/Button_feed\n" +
                "tap ItemMonster-2/Panel_unlocked/Button_feed\nwait 0.2\nshow\n", Seed(15, 1, weights: new[] { 24, 24 }));
            var shows = Shows(output);
            // 2 × 24 = 48 and 200 × 24 = 4800 before the feeds.
            Assert.Equal("48", Text(Card(shows[0], 1), "Text_output_speed"));
            Assert.Equal("4800", Text(Card(shows[0], 2), "Text_output_speed"));
            // 25 斤: the challenge doubles the output (2 × 25 × 2).
            Assert.Equal("100", Text(Card(shows[1], 1), "Text_output_speed"));
            // 200 × 25 × 2 = 10000, shown as 1万.
            Assert.Equal("1万", Text(Card(shows[1], 2), "Text_output_speed"));
            // Both monsters reached the same 25 斤 challenge, so its info shows twice.
            Assert.Equal(2, Regex.Matches(shows[1], "Text_normal_challenge_info \"体重达到25斤\"").Count);
            Assert.Contains("Text_buff_type \"九尾狐产出\"", shows[1]);
            Assert.Contains("Text_buff_type \"螣蛇产出\"", shows[1]);
        }

        [Fact]
        public void J19_NebulaPagesAndSelectorsSwitchTheShownMonster()
        {
            // The challenge page is switched with next and prev, then with selector 1 and the
            // locked selector 2.
            var output = PlayerRun.Run(Offline, Login() + "tap MainTab_challenge/Toggle_icon\nwait 0.3\nshow\ntap Button_next\nwait 0.2\nshow\n" +
                "tap Button_prev\nwait 0.2\nshow\ntap Toggle_selector[1]\ntap Toggle_selector[2]\nwait 0.2\nshow\n", Seed(0, 0, weights: new[] { 30, 100 }));
            var names = Shows(output).Select(s => Text(s, "Text_breakthrough_name"));
            Assert.Equal(new[] { "九尾狐·第一次突破", "螣蛇·第一次突破", "九尾狐·第一次突破", "螣蛇·第一次突破" }, names);
            // Selector 2 was refused, so the fourth show stays on monster 2.
            Assert.Equal("螣蛇产出x2", Text(Shows(output)[3], "Text_breakthrough_buff"));
            // Monster 3 is locked: its selector cannot be chosen.
            Assert.Contains("no control Toggle_selector[2]", output);
        }

        [Fact]
        public void J20_BreakthroughRaisesTheLevelAndTheOutput()
        {
            // Monster 1 breaks through. Selector 1 then picks monster 2, whose button is missing,
            // and the monsters tab brings back the cards.
            var output = PlayerRun.Run(Offline, Login() + "show\ntap MainTab_challenge/Toggle_icon\nwait 0.3\ntap Button_start_breakthrough\nwait 0.8\nshow\n" +
                "tap Toggle_selector[1]\nwait 0.2\ntap Button_start_breakthrough\ntap MainTab_monsters/Toggle_icon\nwait 0.2\nshow\n",
                Seed(0, 0, weights: new[] { 100, 90 }));
            var shows = Shows(output);
            Assert.Equal("九尾狐·第二次突破", Text(shows[1], "Text_breakthrough_name"));
            // Monster 2 (90 斤) is not ready: no button to press.
            Assert.Contains("no control Button_start_breakthrough", output);
            // 2 × 100 × 2^4 challenges, then × 2 for the breakthrough.
            Assert.Equal("3200", Text(Card(shows[0], 1), "Text_output_speed"));
            Assert.Equal("6400", Text(Card(shows[2], 1), "Text_output_speed"));

            // Monster 3, past its last challenge, is heavy enough but cannot break through: the page comes back.
            var past = PlayerRun.Run(Offline, Login() + "tap MainTab_challenge/Toggle_icon\nwait 0.3\ntap Toggle_selector[2]\nwait 0.2\n" +
                "tap Button_start_breakthrough\nwait 0.8\nshow\n", Seed(0, 0, breakthroughs: new[] { 0, 0, 9 }, weights: new[] { 1, 1, 99999 }));
            Assert.Contains("Failed: have not completed the target challenge", past);
            // The breakthrough mask stays shown on its own line after the failure.
            Assert.Matches("\n *Mask_breakthrouth\n", Shows(past)[0]);
        }

        [Fact]
        public void J21_EntireChallengeOverviewShowsTheTargetAndEachWeight()
        {
            var output = PlayerRun.Run(Offline, Login() + "tap SideMenuButtonUITpl_entirechallenge/Button_icon\nwait 0.3\nshow\ntap Button_close\nwait 0.3\nshow\n",
                Seed(0, 0, weights: new[] { 30, 12, 11, 10, 10, 10, 10, 10, 10, 10 }));
            var shows = Shows(output);
            Assert.Equal("全部神兽体重达到25斤", Text(shows[0], "Text_challenge_info"));
            Assert.Equal("全体神兽产出x2", Text(shows[0], "Text_challenge_buff_info"));
            // The monster_info entries follow monster order: the first shows monster 1's 30斤 and
            // the tenth 10斤.
            Assert.Equal("30斤", Text(shows[0], "monster_info_1\n.*?Text_monster_weight"));
            Assert.Equal("10斤", Text(shows[0], "monster_info_10\n.*?Text_monster_weight"));
            // Closing removes the dialog from the next show.
            Assert.DoesNotContain("EntireChallengeUIDialog", shows[1]);
        }
    }
}
