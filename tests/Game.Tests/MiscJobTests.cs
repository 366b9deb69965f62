/*
 * Drives the Player through settings, score info, the exit dialog and the test dialog, and checks
 * the screens and log lines it prints. Output is cut into per-command chunks, and popup checks
 * look only at the popup layer of each show. The test dialog job runs against a local game server
 * and afterwards asks that server for the user. Two tests run in process instead. One instantiates
 * the settings dialog and taps its buttons. The other serves a patch zip from a local HTTP
 * listener to the version system and follows its callbacks. Both reset the host, and the patch
 * test also restores the data folder variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Belsaro;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

using static Game.Tests.PlayerRun;

namespace Game.Tests
{
    public class MiscJobTests
    {
        // A data folder whose newbie guide is done for that user, so no guide covers the main scene.
        static string GuideDone(string openId) => SavedDataDir(openId, new[] { 0 });

        // What each command printed, in order ("tap X" → its lines, "show" → the screen).
        static string[] Steps(string output) => output.Split("\n> ");

        /// <summary>
        /// Takes the text from PopupUIRoot up to OverrideUIRoot. If PopupUIRoot is missing, IndexOf
        /// gives -1 and Substring throws, so the test fails.
        /// </summary>
        static string Popups(string show) => show.Substring(show.IndexOf("PopupUIRoot"), show.IndexOf("OverrideUIRoot") - show.IndexOf("PopupUIRoot"));

        [Fact]
        public void J30_SettingsMuteAndUnmuteSoundAndMusicAndClose()
        {
            // The four shows are: the settings just opened, then sound and music turned off, then
            // both back on, then the dialog closed.
            var steps = Steps(PlayerRun.Run(Offline, Login("p1") +
                "tap Button_settings\nwait 0.2\nshow\ntap Button_effectOn\ntap Button_bgmOn\nwait 0.2\nshow\n" +
                "tap Button_effectOff\ntap Button_bgmOff\nwait 0.2\nshow\ntap Node_setting/Button_close\nwait 0.2\nshow\n", GuideDone("local_player")));
            // Each chunk starts with the command that printed it, so this keeps only the screens
            // and cuts each to its popups.
            var shows = steps.Where(s => s.StartsWith("show")).Select(Popups).ToArray();
            // Button_bgmOn is the button shown while music plays; tapping it mutes, and
            // Button_bgmOff takes its place.
            Assert.Contains("Label_customer \"离线模式\"", shows[0]);
            Assert.Contains("Button_bgmOn", shows[0]);
            Assert.DoesNotContain("Button_bgmOff", shows[0]);
            Assert.Contains("Button_bgmOff", shows[1]);
            Assert.Contains("Button_effectOff", shows[1]);
            Assert.DoesNotContain("Button_effectOn", shows[1]);
            // Sound muted: no click for the taps until the effect is turned on again.
            Assert.DoesNotContain("PlaySound", steps.First(s => s.StartsWith("tap Button_bgmOn")));
            Assert.DoesNotContain("PlaySound", steps.First(s => s.StartsWith("tap Button_effectOff")));
            // Button_effectOff has just turned sound back on, so this tap clicks again.
            Assert.Contains("PlaySound click_btn.mp3", steps.First(s => s.StartsWith("tap Button_bgmOff")));
            // The main scene's music, playing since login, is muted and brought back.
            Assert.Contains("[AudioManager] MuteMusic main_bgm.mp3", steps.First(s => s.StartsWith("tap Button_bgmOn")));
            Assert.Contains("[AudioManager] UnMuteMusic main_bgm.mp3", steps.First(s => s.StartsWith("tap Button_bgmOff")));
            Assert.Contains("Button_bgmOn", shows[2]);
            Assert.DoesNotContain("SettingUIDialog", shows[3]);
        }

        [Fact]
        public void J30_BgmAndEffectButtonsSetTheAudioManagersMutes()
        {
            // Asset paths resolve from the project root, so the prefab below loads only with this
            // working directory.
            Directory.SetCurrentDirectory(PlayerRun.Root);
            try
            {
                // Only the dialog is created, without a login or main scene. Host.Tap finds its
                // buttons by name, and the mute flags are read straight off the AudioManager.
                var view = UnityEngine.Object.Instantiate(AssetManager.Instance.loadSync<GameObject>(PathUtils.GetUIPrefabPath("Settings/SettingUIDialog")));
                view.AddComponent<SettingUIDialog>();
                Host.Tap("Button_bgmOn");
                Assert.True(AudioManager.Instance.MusicMuted);
                Host.Tap("Button_effectOn");
                Assert.True(AudioManager.Instance.SoundMuted);
                Host.Tap("Button_bgmOff");
                Host.Tap("Button_effectOff");
                Assert.False(AudioManager.Instance.MusicMuted);
                Assert.False(AudioManager.Instance.SoundMuted);
            }
            finally
            {
                // Clears the instantiated dialog and the engine state before the next test.
                Host.Reset();
            }
        }

        [Fact]
        public void J31_ScoreInfoShowsRankScoreAndDiamonds()
        {
            // Unlocking the first monster first gives a score other than 0 to compare.
            var steps = Steps(PlayerRun.Run(Offline, Login("p1") +
                "tap Button_unlock[0]\nwait 2\ntap Button_score_info\nwait 0.2\nshow\ntap Node_setting/Button_close\nwait 0.2\nshow\n", GuideDone("local_player")));
            var shows = steps.Where(s => s.StartsWith("show")).ToArray();
            // The score is read from the main screen, outside the popups, as the text between the
            // first pair of quotes. The dialog must show the same value.
            var score = shows[0].Split('\n').First(l => l.Contains("Text_user_combat_eff")).Split('"')[1];
            Assert.NotEqual("0", score);
            Assert.Contains("Text_user_level \"一重天一层\"", Popups(shows[0]));
            Assert.Contains($"Text_Score \"{score}\"", Popups(shows[0]));
            Assert.Contains("Text_Diamond \"100\"", Popups(shows[0]));
            Assert.DoesNotContain("ScoreInfoUIDialog", Popups(shows[1]));
        }

        [Fact]
        public void J32_EscapeAsksToExitClosesAfterThreeSecondsAndConfirmQuits()
        {
            // The first show comes right after escape and the second after three more seconds. The
            // third follows escape and the close button, and then escape and confirm quit.
            var steps = Steps(PlayerRun.Run(Offline, Login("p1") +
                "key escape\nwait 0.2\nshow\nwait 3\nshow\nkey escape\nwait 0.2\ntap ExitConfirmUIDialog/Button_close\nwait 0.2\nshow\n" +
                "key escape\nwait 0.2\ntap Button_confirm\nwait 1\nshow\n", GuideDone("local_player")));
            var shows = steps.Where(s => s.StartsWith("show")).Select(Popups).ToArray();
            Assert.Contains("ExitConfirmUIDialog", shows[0]);
            Assert.DoesNotContain("ExitConfirmUIDialog", shows[1]);
            Assert.DoesNotContain("ExitConfirmUIDialog", shows[2]);
            // Confirm ends the Player: the last show never runs.
            Assert.Equal(3, shows.Length);
            // Each chunk starts after a prompt, so the last chunk starting with the confirm tap
            // means no later command was echoed.
            Assert.StartsWith("tap Button_confirm", steps.Last());
        }

        [Fact]
        public void J39_TestDialogAddsMoneyOfflineTimeAndDiamondsAndResetsTheUser()
        {
            // Without --offline, the Player talks to this local server through server.Url, and the
            // test later queries the same server for the user.
            var server = GameServer.Server.Start(PlayerRun.FreePort());
            try
            {
                var dir = GuideDone("t1");
                // The test panel is opened anew before each of its actions.
                var test = "tap Button_test\nwait 0.1\n";
                // The parameter typed before each button sets its amount: 2 for output, 3 for
                // offline time, then an invalid "x" and 5 for diamonds. A plain reset follows.
                var steps = Steps(PlayerRun.Run("", Login("t1") + "tap Button_unlock[0]\nwait 1\n" +
                    test + "type input_param 2\ntap Panel_test/Button_output\nwait 0.2\nshow\n" +
                    test + "type input_param 3\ntap Panel_test/Button_offline\nwait 0.2\nshow\ntap Button_exit\nwait 0.2\n" +
                    test + "type input_param x\ntap Panel_test/Button_diamond\nwait 0.5\nshow\n" +
                    test + "type input_param 5\ntap Panel_test/Button_diamond\nwait 0.5\nshow\n" +
                    test + "tap Panel_test/Button_reset\nwait 0.5\nshow\n", dir, server.Url));
                var shows = steps.Where(s => s.StartsWith("show")).ToArray();
                // 100 money less 10 for monster 1, which makes 2/s: 2 hours of output more.
                Assert.Contains("Text_coin_num \"1.449万\"", shows[0]);
                // The offline reward popup shows the 3 hours typed. Button_exit closes it before
                // the next command.
                Assert.Contains("Text_time \"03:00:00\"", Popups(shows[1]));
                // With "x" as the amount, the diamond count stays 0.
                Assert.Contains("Text_diamond_num \"0\"", shows[2]);
                Assert.Contains("Text_diamond_num \"5\"", shows[3]);
                Assert.Contains("Text_msg \"清除成功\"", shows[4]);
                // The reset empties the local prefs file completely.
                Assert.Equal("{}", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));
                using var http = new HttpClient();
                // The reset also reaches the server: its user info for t1 now holds 0 diamonds.
                var reply = http.Send(new HttpRequestMessage(HttpMethod.Post, server.Url + "game/api/v1.0/user/userinfo?openid=t1"));
                var info = JObject.Parse(new StreamReader(reply.Content.ReadAsStream()).ReadToEnd());
                Assert.Equal(0, (int)info["data"]["diamond_count"]);
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Records each version system callback as a short string, in call order. Unzip progress
        /// includes its value, so distinct progress reports stay distinct.
        /// </summary>
        class UpdateClient : IUpdateClient
        {
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// The installed base version that the patch 1.0.1 is compared against.
            /// </summary>
            public string client_base_version => "1.0.0";
            public void OnForceNeedDownloadClient(string app_url) => Calls.Add("app " + app_url);
            public void OnWebPatchNeedDownload(Belsaro.Version version) => Calls.Add("need " + version);
            public void OnDownloadStart(Belsaro.Version version, int max_size_m) => Calls.Add("start");
            public void OnDownloadProgress(Belsaro.Version version, float progress, float cur_size_m, int max_size_m) => Calls.Add("downloading");
            public void OnDownloadError(Belsaro.Version version, int max_size_m) => Calls.Add("error");
            public void OnDownloadSucc(Belsaro.Version version) => Calls.Add("downloaded");
            public void OnUnzipStart(Belsaro.Version version) => Calls.Add("unzip");
            public void OnUnzipProgress(float progress, string file, float cur_size_m, int max_size_m) => Calls.Add("unzip " + progress);
            public void OnUnzipSucc() => Calls.Add("unzipped");
            public void OnAllUpdateSucc(bool updated) => Calls.Add("done " + updated);
        }

        static byte[] PatchZip()
        {
            var ms = new MemoryStream();
            // IsStreamOwner is false, so ending the using block finishes the archive but leaves
            // the MemoryStream open for ToArray.
            using (var zip = new ZipOutputStream(ms) { IsStreamOwner = false })
            {
                // Three entries: a one-byte file, a 300000-byte file in a subfolder, and one whose
                // name climbs out of the target folder.
                foreach (var (name, size) in new[] { ("a.txt", 1), ("sub/b.bin", 300000), ("../outside.txt", 1) })
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    // Each entry is filled with 'A' bytes, so a.txt reads "A".
                    zip.Write(Enumerable.Repeat((byte)'A', size).ToArray(), 0, size);
                }
            }
            return ms.ToArray();
        }

        [Fact]
        public void J42_PatchIsDownloadedUnzippedIntoThePatchFolderWithProgress()
        {
            var dataDir = PlayerRun.NewDataDir();
            var oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            var port = PlayerRun.FreePort();
            // A loopback listener serves the zip at /patch.zip and answers 404 for anything else,
            // such as missing.zip.
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var zip = PatchZip();
            // The loop runs until listener.Stop in the finally block makes GetContext throw; the
            // two catches end the thread quietly. IsBackground keeps it from holding the test
            // process open.
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var ctx = listener.GetContext();
                        if (ctx.Request.Url.AbsolutePath == "/patch.zip") ctx.Response.OutputStream.Write(zip);
                        else ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            try
            {
                // Each run uses a new client and version system. It polls up to 100 times at 0.1 s
                // until a "done" or "error" call arrives, so a hang returns after about 10 seconds
                // of game time.
                UpdateClient Run(string file, string md5 = null)
                {
                    var client = new UpdateClient();
                    var system = new VersionSystem(client);
                    system.StartUpdataClient(new VersionResultInfo { last_res_version = "1.0.1", patch_url = $"http://127.0.0.1:{port}/{file}", patch_size = zip.Length, patch_md5 = md5, is_need_download_res = true });
                    system.StartDownload(CoroutineRunner.Instance);
                    for (int i = 0; i < 100 && !client.Calls.Any(c => c.StartsWith("done") || c == "error"); i++) Host.Wait(0.1f);
                    return client;
                }

                // A patch that is not there: an error after the tries, nothing unzipped.
                var failed = Run("missing.zip");
                Assert.Equal(new[] { "need 1.0.1", "start" }, failed.Calls.Take(2));
                Assert.Equal("error", failed.Calls.Last());
                // A new version system reads no current version, so the failed download recorded
                // none.
                Assert.Null(new VersionSystem(new UpdateClient()).readCurVersion());
                // A patch whose MD5 differs from the one given: an error, nothing unzipped.
                Assert.Equal("error", Run("patch.zip", "00000000000000000000000000000000").Calls.Last());
                Assert.False(Directory.Exists(Path.Combine(dataDir, "patch", "GameRes")));

                // The real MD5 of the zip, as lowercase hex, lets the download pass its check.
                var client = Run("patch.zip", Convert.ToHexString(System.Security.Cryptography.MD5.HashData(zip)).ToLowerInvariant());
                // Repeated neighbours such as several "downloading" calls are collapsed to one, so
                // the pattern sees each phase once.
                var calls = string.Join(",", client.Calls.Where((c, i) => i == 0 || c != client.Calls[i - 1]));
                // Unzip progress values below 1 come one or more times before "unzipped", and a
                // final "unzip 1" precedes "done True".
                Assert.Matches("^need 1.0.1,start,downloading,downloaded,unzip,(unzip 0\\.[0-9]+,)+unzipped,unzip 1,done True$", calls);
                var patch = Path.Combine(dataDir, "patch");
                Assert.Equal("A", File.ReadAllText(Path.Combine(patch, "GameRes", "a.txt")));
                Assert.Equal(300000, new FileInfo(Path.Combine(patch, "GameRes", "sub", "b.bin")).Length);
                // The entry named ../outside.txt must not appear beside GameRes.
                Assert.False(File.Exists(Path.Combine(patch, "outside.txt")));
                // The patched resource version is now read back as 1.0.1.
                Assert.Equal("1.0.1", new VersionSystem(new UpdateClient()).localLastResVersion().ToString());
            }
            finally
            {
                // Stopping the listener also ends the serving thread.
                listener.Stop();
                Host.Reset();
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
            }
        }
    }
}
