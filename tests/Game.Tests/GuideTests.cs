/*
 * Plays the three guides through the Player and checks both the printed screens and what each run
 * leaves in PlayerPrefs.json. Each run starts from a fresh or seeded data folder and logs in
 * offline with the same command prefix. It then taps through the guide's dialogs and dummy buttons
 * and reads back the saved guide key, whose steps are joined by "|" and end in the over step
 * "99-0". The last test parses single steps on their own.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

using static Game.Tests.PlayerRun;

namespace Game.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// The waits give the scene time to load before and after the login tap.
        /// </summary>
        const string Login = "wait 2\ntype Input_passport p1\ntap Button_login\nwait 2\n";

        /// <summary>
        /// Each PlayerPrefs entry is an array whose second element is Base64 text, decoded here as
        /// UTF-8. A missing file or key makes the test fail with an exception.
        /// </summary>
        static string Saved(string dataDir, string key)
        {
            var prefs = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json")));
            return Encoding.UTF8.GetString(Convert.FromBase64String((string)prefs[key][1]));
        }

        // A local save of the offline user: the given guides done, monster 1 at weight1, money and history money.
        static string SeededDataDir(int[] guidesDone, int weight1, int historyMoneyUnit)
        {
            var anims = new JArray();
            // Monsters 1 to 10 are saved, and only monster 1 gets a weight; the rest weigh 0.
            for (int i = 1; i <= 10; i++) anims.Add(new JObject { ["id"] = i, ["weight"] = i == 1 ? weight1 : 0 });
            var save = new JObject
            {
                ["buff"] = 0, ["double_cd_time"] = 0, ["money_tech_info"] = "", ["history_money_tech_info"] = "", ["badge_info"] = "{}",
                ["money_count"] = 1, ["money_unit"] = 3, ["history_money_count"] = 100, ["history_money_unit"] = historyMoneyUnit,
                ["anim_list"] = anims,
            };
            // The save belongs to the offline user "local_player", the id that the guide keys read
            // below end with.
            return SavedDataDir("local_player", guidesDone, save);
        }

        [Fact]
        public void J33_NewbieGuideRunsThroughAndThenTheOfflineRewardShows()
        {
            var dir = PlayerRun.NewDataDir();
            var output = PlayerRun.Run("--offline --no-update-patch", Login + "show\n" +
                "tap Button_dialog_continue\nwait 1\ntap Button_dialog_continue\nwait 0.5\ntap Button_dummy\nwait 1.5\n" +
                "tap Button_dialog_continue\nwait 1\ntap Button_dummy\nwait 1\ntap Button_dialog_continue\nwait 1\nshow\n", dir);
            Assert.Contains("\"欢迎来到神兽世界！神兽会为你源源不断地产出金币。\"", output);
            Assert.Contains("Text_monster_weight \"2斤\"", output);
            Assert.Contains("NewbieGuideCompleteUIDialog", output);
            Assert.EndsWith("|99-0", Saved(dir, "guide_0_local_player"));

            // An hour away: the next start gives the offline reward, no guide.
            var prefsFile = Path.Combine(dir, "PlayerPrefs.json");
            var prefs = JObject.Parse(File.ReadAllText(prefsFile));
            // Moves the saved time back 3600 seconds, so a saved "1000000" becomes "996400" and
            // the next start sees an hour away.
            prefs["save_time_local_player"][1] = B64((int.Parse(Saved(dir, "save_time_local_player")) - 3600).ToString());
            File.WriteAllText(prefsFile, prefs.ToString());
            output = PlayerRun.Run("--offline --no-update-patch", Login + "show\n", dir);
            Assert.Contains("OffLineRewardUIDialog", output);
            Assert.DoesNotContain("Text_dialogue_content", output);
        }

        [Fact]
        public void J34_BreakthroughGuideLeadsFromTheWeightBarToTheBreakthrough()
        {
            // Guides 0 and 2 are done and monster 1 weighs 100, which leaves guide 1 to run.
            var dir = SeededDataDir(new[] { 0, 2 }, 100, 3);
            var output = PlayerRun.Run("--offline --no-update-patch", Login +
                "tap ItemMonster-1/Panel_unlocked/Button_feed\nwait 1\nshow\ntap Button_dialog_continue\nwait 0.5\n" +
                "tap Button_dummy\nwait 1\ntap Button_dummy\nwait 1\ntap Button_dialog_continue\nwait 0.5\nshow\n", dir);
            Assert.Contains("\"你的神兽体重已达到突破要求！点击体重条前往挑战。\"", output);
            Assert.Contains("\"九尾狐·第二次突破\"", output);
            // Every "type-id" step the guide passed through is listed in order.
            Assert.Equal("0-0|1-11|2-101|2-111|1-12|99-0", Saved(dir, "guide_1_local_player"));
        }

        [Fact]
        public void J35_SacrificeGuideLeadsToTheSacrificeConfirm()
        {
            // Guides 0 and 1 are done and monster 1 weighs only 5; the guide's first dialog is
            // awaited for 4.5 seconds before it is tapped.
            var dir = SeededDataDir(new[] { 0, 1 }, 5, 4);
            var output = PlayerRun.Run("--offline --no-update-patch", Login +
                "wait 4.5\ntap Button_dialog_continue\nwait 1\ntap Button_dialog_continue\nwait 0.5\n" +
                "tap Button_dummy\nwait 0.8\ntap Button_dummy\nwait 0.5\nshow\n", dir);
            Assert.Contains("SacrificeConfirmUIDialog", output);
            Assert.Equal("0-0|1-21|2-121|2-122|99-0", Saved(dir, "guide_2_local_player"));
        }

        [Fact]
        public void GuideStepsReadBackFromTheirSavedForm()
        {
            var over = GuideStep.CreateFromString("99-0");
            Assert.Equal((GuideStepType.Over, 0), (over.type, over.id));
            Assert.Equal("2-101", GuideStep.CreateFromString(new GuideStep(GuideStepType.Operation, 101).Serialized()).Serialized());
            Assert.Equal(GuideStepType.Null, GuideStep.CreateFromString("").type);
            // Empty or malformed text yields a step of type Null instead of throwing.
            Assert.Equal(GuideStepType.Null, GuideStep.CreateFromString("x").type);
        }
    }
}
