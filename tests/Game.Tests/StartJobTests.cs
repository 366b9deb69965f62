/*
 * Tests the game's start-up flow, from launch through login, saves, the main HUD and server sync.
 * The first tests run the player as a separate process with a script of wait, type, tap and show
 * commands, then search the text dump each "show" prints. The in-process tests boot the game
 * offline, point GameGlobal's URLs at a ScriptedServer through reflection, and step frames with
 * Pump until a condition holds. ScriptedServer answers in queue order and records each request's
 * path and decoded form, so tests can check both what the client sent and how it handled each
 * reply.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Belsaro;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

using static Game.Tests.PlayerRun;

namespace Game.Tests
{
    public class StartJobTests
    {
        /// <summary>
        /// Script prefix shared by several tests: it waits for the login scene, types p1 as the
        /// passport, taps login and waits for the main scene to load.
        /// </summary>
        const string Login = "wait 1.2\ntype Input_passport p1\ntap Button_login\nwait 1.2\n";
        /// <summary>
        /// The waiting overlay as it appears in a Host.Show dump, a parent line and an indented
        /// child, so a match needs the exact newline and four spaces.
        /// </summary>
        const string Overlay = "NetWaitingUI(Clone)\n    Image_mask";

        // The output of the n-th "show" (0-based).
        static string Shown(string output, int n) => Shows(output)[n].Split("\n> ")[0];

        [Fact]
        public void J01_LaunchLoadsAndShowsTheLoginScene()
        {
            // The first show runs before loading ends and sees the loading scene and its bar, and
            // the show after 1.5 seconds sees the login scene.
            var output = PlayerRun.Run(Offline, "show\nwait 1.5\nshow\n");
            Assert.Contains("LoadingUIScene", Shown(output, 0));
            Assert.Contains("Image_progress_bar_fill", Shown(output, 0));
            Assert.Contains("LoginUIScene", Shown(output, 1));
            Assert.Contains("Button_login", Shown(output, 1));
        }

        [Fact]
        public void J02_VersionCheckForcesTheUpgradeOrGoesOnWithoutServer()
        {
            // This server's version check demands an upgrade to the given URL, so the dialog
            // replaces the login scene and tapping OK opens that URL.
            var server = GameServer.Server.Start(0, 5, "http://127.0.0.1/upgrade");
            try
            {
                // Empty flags mean online mode, and the server URL is the fourth argument.
                var output = PlayerRun.Run("", "wait 1.5\nshow\ntap Button_ok\n", null, server.Url);
                Assert.Contains("ForceUpgradeUIDialog", Shown(output, 0));
                Assert.DoesNotContain("LoginUIScene", Shown(output, 0));
                Assert.Contains("OpenURL: http://127.0.0.1/upgrade", output);
            }
            finally { server.Stop(); }

            // No server: the three tries fail, loading goes on to the login scene.
            var noServer = PlayerRun.Run("", "wait 1.5\nshow\n", null, $"http://127.0.0.1:{PlayerRun.FreePort()}/");
            Assert.Contains("LoginUIScene", Shown(noServer, 0));

            // An error page for a reply fails each try the same way.
            using var errorPage = new ScriptedServer();
            // One error-page body is queued per try, so each of the three tries gets HTML instead
            // of JSON.
            for (int i = 0; i < 3; i++) errorPage.Replies.Enqueue("<html>error</html>");
            Assert.Contains("LoginUIScene", Shown(PlayerRun.Run("", "wait 1.5\nshow\n", null, errorPage.Url), 0));
        }

        [Fact]
        public void J03_ServerLoginByTypedIdShowsThatUser()
        {
            var server = GameServer.Server.Start(0);
            try
            {
                var output = PlayerRun.Run("", "wait 1.2\ntap Button_login\nwait 0.3\nshow\n" +
                    "type Input_passport  ann \ntap Button_login\nwait 1.2\nshow\n", null, server.Url);
                Assert.Contains("LoginUIScene", Shown(output, 0));
                Assert.DoesNotContain("login_test", output.Split("> type")[0]);
                Assert.Contains("login_test?openid=ann", output);
                var main = Shown(output, 1);
                Assert.Contains("MainUIScene", main);
                Assert.Matches("Text_user_name \"Player\\d+\"", main);
                Assert.Contains("Text_diamond_num \"0\"", main);
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void J05_J06_OfflineSaveIsRestoredUntilDeleted()
        {
            // All three runs share one fresh data dir, so the save written by one process is read
            // by the next.
            var dir = PlayerRun.NewDataDir();
            // Unlocking monster 1 and then waiting 5.5 seconds gives the local-save sync time to
            // run and log.
            var played = PlayerRun.Run(Offline, Login + "tap ItemMonster-1/Panel_locked/Button_unlock\nwait 5.5\n", dir);
            Assert.Contains("[SyncUtils] SyncToLocalSave", played);

            // The second run restores the offline name and the 7200-per-hour output from the save.
            var restored = PlayerRun.Run(Offline, Login + "show\n", dir);
            Assert.Contains("Text_user_name \"离线玩家\"", Shown(restored, 0));
            Assert.Contains("Text_total_output \"7200/小时\"", Shown(restored, 0));

            // Deleting the save on the login scene before logging in brings back the start values,
            // 0 output and 100 coins.
            var deleted = PlayerRun.Run(Offline, "wait 1.2\ntap Button_delete_save\n" + Login + "show\n", dir);
            Assert.Contains("Text_total_output \"0/小时\"", Shown(deleted, 0));
            Assert.Contains("Text_coin_num \"100\"", Shown(deleted, 0));
        }

        [Fact]
        public void J07_CreateUserSetsTheNameFromTheDialog()
        {
            var server = GameServer.Server.Start(0);
            try
            {
                // Tapping the portrait opens the create dialog filled with a generated Player name
                // and the portrait toggle on. Confirming with Zed renames the user, shows a
                // message and closes the dialog.
                var output = PlayerRun.Run("--no-update-patch", PlayerRun.Login() + "tap Button_user_portrait\nwait 1\nshow\n" +
                    "type InputField_name Zed\ntap Button_confirm\nwait 0.5\nshow\n", null, server.Url);
                Assert.Matches("InputField_name input=\"Player\\d+\"", Shown(output, 0));
                Assert.Contains("Toggle_portrait isOn=true", Shown(output, 0));
                var after = Shown(output, 1);
                Assert.Contains("Text_user_name \"Zed\"", after);
                Assert.Contains("Text_msg \"创建角色成功\"", after);
                Assert.DoesNotContain("UserCreateUIDialog", after);
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void J08_MainHudShowsAndFollowsTheUser()
        {
            // Before unlocking, the HUD shows a new offline user's start values. After the first
            // unlock button is tapped, output becomes 7200 per hour and the coin and
            // combat-effectiveness values change.
            var output = PlayerRun.Run(Offline, Login + "show\ntap Button_unlock[0]\nwait 1.5\nshow\n");
            var before = Shown(output, 0);
            foreach (var text in new[] { "Text_user_name \"离线玩家\"", "Text_user_level \"一重天一层\"", "Text_coin_num \"100\"",
                "Text_diamond_num \"100\"", "Text_user_combat_eff \"0\"", "Text_total_output \"0/小时\"" })
            {
                Assert.Contains(text, before);
            }
            var after = Shown(output, 1);
            Assert.Contains("Text_total_output \"7200/小时\"", after);
            Assert.DoesNotContain("Text_coin_num \"100\"", after);
            Assert.DoesNotContain("Text_user_combat_eff \"0\"", after);
        }

        [Fact]
        public void J09_MainTabsSwitchPages()
        {
            // The tech tab hides the subtop view but keeps the top view, and the badge tab hides
            // the top view too.
            var output = PlayerRun.Run(Offline, Login + "tap MainTab_tech/Toggle_icon\nwait 0.2\nshow\n" +
                "tap MainTab_badge/Toggle_icon\nwait 0.2\nshow\n");
            var tech = Shown(output, 0);
            Assert.Contains("MainPage_tech", tech);
            Assert.DoesNotContain("MainPage_monster", tech);
            Assert.DoesNotContain("Subtop_view", tech);
            Assert.Contains("Top_view", tech);
            var badge = Shown(output, 1);
            Assert.Contains("MainPage_badge", badge);
            Assert.DoesNotContain("MainPage_tech", badge);
            Assert.DoesNotContain("Top_view", badge);
        }

        [Fact]
        public void J38_SyncToServerIsRestoredOnAnotherDevice()
        {
            var server = GameServer.Server.Start(0);
            try
            {
                // The newbie guide unlocks and feeds monster 1; its reward (100 diamonds) is recorded and synced.
                var played = PlayerRun.Run("--no-update-patch", PlayerRun.Login() +
                    "tap Button_dialog_continue\nwait 1\ntap Button_dialog_continue\nwait 0.5\ntap Button_dummy\nwait 1.5\n" +
                    "tap Button_dialog_continue\nwait 1\ntap Button_dummy\nwait 1\ntap Button_dialog_continue\nwait 6\n", null, server.Url);
                Assert.Contains("[SyncUtils] Sync to server successfully.", played);
                // This run has no data dir, so nothing local can be restored. The monster weight
                // and diamonds come from the server, and the guide dialogue no longer appears.
                var restored = PlayerRun.Run("--no-update-patch", Login + "show\n", null, server.Url);
                Assert.Contains("Text_monster_weight \"2斤\"", Shown(restored, 0));
                Assert.Contains("Text_diamond_num \"100\"", Shown(restored, 0));
                Assert.DoesNotContain("Text_dialogue_content", Shown(restored, 0));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void J40_AlertShowsAndGoes()
        {
            // Login against a port with no listener shows the failure alert on the login scene,
            // and the alert is gone two seconds later.
            var output = PlayerRun.Run("--no-update-patch", Login + "show\nwait 2\nshow\n", null, $"http://127.0.0.1:{PlayerRun.FreePort()}/");
            Assert.Contains("Text_msg \"连接服务器失败，请稍后再试\"", Shown(output, 0));
            Assert.Contains("LoginUIScene", Shown(output, 0));
            Assert.DoesNotContain("Text_msg", Shown(output, 1));
        }

        // ---- In-process: the game booted offline once, its requests sent to a scripted listener. ----

        static void Boot()
        {
            BootInProcess();
            GameRunner.Instance.OfflineMode = true;
        }

        /// <summary>
        /// Steps game frames until done is true or five seconds pass. It returns quietly on
        /// timeout, so each caller asserts afterwards. The short sleep gives the listener thread
        /// and network I/O time to move.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            var end = DateTime.UtcNow.AddSeconds(5);
            while (!done() && DateTime.UtcNow < end)
            {
                Host.Frame();
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Sets a static GameGlobal property by name, which is why the target is null. A wrong name
        /// makes GetProperty return null, and the call then throws.
        /// </summary>
        static void SetUrl(string property, string url) => typeof(GameGlobal).GetProperty(property).SetValue(null, url);

        /// <summary>Answers each request with the next queued body (null: status 500) and keeps what was sent.</summary>
        sealed class ScriptedServer : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// The port is picked when the object is built and bound by the constructor.
            /// </summary>
            public readonly string Url = $"http://127.0.0.1:{PlayerRun.FreePort()}/";
            public readonly ConcurrentQueue<string> Replies = new ConcurrentQueue<string>();
            public readonly ConcurrentQueue<(string Path, Dictionary<string, string> Form)> Requests = new ConcurrentQueue<(string, Dictionary<string, string>)>();

            public ScriptedServer()
            {
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // A background thread, so it never keeps the test process alive. The loop ends
                // when Dispose closes the listener and GetContext throws.
                new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext ctx;
                        try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                        try
                        {
                            var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                            // The body is read as URL-encoded key=value pairs joined by &, and
                            // keys and values are decoded.
                            var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
                            // An empty queue leaves reply null, which gives status 500 and an
                            // empty body.
                            Replies.TryDequeue(out var reply);
                            // The request is recorded before the response is written. A count
                            // alone can therefore rise before the client has the reply, so Post
                            // also waits for the overlay to clear.
                            Requests.Enqueue((ctx.Request.Url.PathAndQuery, form));
                            ctx.Response.StatusCode = reply == null ? 500 : 200;
                            var bytes = Encoding.UTF8.GetBytes(reply ?? "");
                            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            ctx.Response.Close();
                        }
                        catch (Exception) { }
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => _listener.Close();
        }

        [Fact]
        public void GameService_SignsTheRequestAndRoutesEachReply()
        {
            Boot();
            using var server = new ScriptedServer();
            SetUrl("requestUrl", server.Url);
            GameService.SetUserOpenId("u1");
            JObject ok = null, failed = null;
            int oks = 0;
            // Clears the results, queues one reply, sends, and pumps until a new request is
            // recorded and the overlay is gone, meaning the reply was handled. With withFail
            // false, no fail callback is passed.
            void Post(string reply, bool withFail)
            {
                ok = failed = null;
                oks = 0;
                server.Replies.Enqueue(reply);
                int before = server.Requests.Count;
                GameService.JsonPost("t/act", new { b = 2, a = "x y", name = "n" }, d => { ok = d; oks++; }, withFail ? d => failed = d : null);
                Pump(() => server.Requests.Count > before && !Host.Show().Contains(Overlay));
            }

            Post("{\"succ\":1,\"msg\":\"\",\"data\":{\"k\":5}}", true);
            Assert.Equal(5, (int)ok["k"]);
            Assert.Null(failed);
            var (path, form) = server.Requests.Last();
            // The openid set earlier goes in the query string, not the form.
            Assert.Equal("/t/act?openid=u1", path);
            // The expected sign is the MD5 hex of the fields sorted by key, a then b, as unencoded
            // key=value pairs joined by &, with a constant appended. The name field is left out of
            // that string but is still sent.
            var md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes("a=x y&b=2YOUR_REQUEST_SIGN_SECRET")));
            Assert.Equal(md5, form["sign"]);
            Assert.Equal("n", form["name"]);

            // The overlay shows while a request is out.
            server.Replies.Enqueue("{\"succ\":1,\"data\":[1]}");
            oks = 0;
            // JsonPost is called directly so the overlay can be checked before any frame runs.
            GameService.JsonPost("t/act", null, d => { ok = d; oks++; });
            Assert.Contains(Overlay, Host.Show());
            Pump(() => oks > 0);
            // Success is called, but an array in data reaches the callback as null.
            Assert.Null(ok); // data that is no object

            // Any succ other than 1 hands the whole reply to the fail callback and skips success.
            // Without a fail callback, the msg is shown as an alert instead.
            Post("{\"succ\":7,\"msg\":\"bad\",\"data\":{}}", true);
            Assert.Equal(7, (int)failed["succ"]);
            Assert.Equal(0, oks);
            Post("{\"succ\":7,\"msg\":\"told by alert\",\"data\":{}}", false);
            Assert.Contains("Text_msg \"told by alert\"", Host.Show());

            // A body that is not JSON, or a 500 with no body, reaches the fail callback as succ
            // -1. With no fail callback, success is still never called.
            Post("not json", true);
            Assert.Equal(-1, (int)failed["succ"]);
            Post("not json", false);
            Assert.Equal(0, oks);
            Post(null, true);
            Assert.Equal(-1, (int)failed["succ"]);
        }

        [Fact]
        public void VersionCheck_TriesThreeTimesThenLoads()
        {
            Boot();
            using var server = new ScriptedServer();
            // No reply is queued, so each of the three tries gets a 500. After those, the load
            // callback runs once, and the form carries version 1.
            SetUrl("checkForceUpgradeUrl", server.Url + "check_force_upgrade.php");
            int loads = 0;
            VersionUpdatemanager.Instance.CheckForceUpgrade(() => loads++);
            Pump(() => loads > 0);
            Assert.Equal(3, server.Requests.Count);
            Assert.Equal("1", server.Requests.First().Form["version"]);

            // A valid no-upgrade reply needs only one request. The extra sleep and frame make sure
            // loading does not run again: loads stays 2 and requests stay 4.
            server.Replies.Enqueue("{\"need_upgrade\":0,\"upgrade_url\":\"\"}");
            VersionUpdatemanager.Instance.CheckForceUpgrade(() => loads++);
            Pump(() => loads > 1);
            Thread.Sleep(50);
            Host.Frame();
            Assert.Equal(2, loads);
            Assert.Equal(4, server.Requests.Count);
        }

        [Fact]
        public void SyncUtils_LocalSaveRoundTripAndServerSyncFailures()
        {
            Boot();
            bool done = false;
            LoginManager.Instance.Login("p1", "", () => done = true);
            Pump(() => done);
            var user = UserUtils.userEntity;
            user.ReplaceMoney(new BigNumber(1234));
            MonsterUtils.GetMonster(3).ReplaceWeight(42);
            // Save, change, load: the restored values must be the saved 1234 and 42, not the
            // changed ones.
            SyncUtils.SyncToLocalSave();
            Assert.True(SyncUtils.ExistsLocalSave());
            Assert.Equal("save_local_player", SyncUtils.GetLocalSaveKey());
            user.ReplaceMoney(new BigNumber(1));
            MonsterUtils.GetMonster(3).ReplaceWeight(0);
            SyncUtils.LoadFromLocalSave();
            Assert.Equal(1234, user.money.value.num);
            Assert.Equal(42, MonsterUtils.GetMonster(3).weight.value);
            // DeleteAll removes the save, and ExistsLocalSave then reports none.
            EncryptLocalSave.DeleteAll();
            Assert.False(SyncUtils.ExistsLocalSave());

            // The server: what is sent, and the two failures the client handles.
            using var server = new ScriptedServer();
            SetUrl("requestUrl", server.Url);
            // A 1043 reply makes the client post to the process_exception path. Its data,
            // money_count 777, then replaces the user's money, and Pump waits for exactly that.
            server.Replies.Enqueue("{\"succ\":1043,\"msg\":\"stale\"}");
            server.Replies.Enqueue("{\"succ\":1,\"msg\":\"\",\"data\":{\"money_count\":777,\"money_unit\":0}}");
            SyncUtils.SyncToServer();
            Pump(() => user.money.value.num == 777);
            var sent = server.Requests.ToArray();
            // The first request carries the user's fields as JSON strings. Monster 3's entry is
            // itself a JSON string inside user_anim_list_attr, so it is parsed twice.
            Assert.Equal(1234, (double)JObject.Parse(sent[0].Form["user_output_attr"])["money_count"]);
            Assert.Equal(42, (int)JObject.Parse((string)JObject.Parse(sent[0].Form["user_anim_list_attr"])["monster_data_3"])["weight"]);
            Assert.StartsWith("/game/api/v1.0/process_exception", sent[1].Path);
            Assert.Equal(777, user.money.value.num);

            // A 1046 reply shows its msg as an alert text, which Pump waits for.
            server.Replies.Enqueue("{\"succ\":1046,\"msg\":\"clock changed\"}");
            SyncUtils.SyncToServer();
            Pump(() => Host.Show().Contains("Text_msg \"clock changed\""));
            Assert.Contains("Text_msg \"clock changed\"", Host.Show());
        }
    }
}
