using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Tests that boot the game share its statics and the Player's files: none of them run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Runs the Player as a player would: its own scene setup, typed commands, its printed output.</summary>
    public static class PlayerRun
    {
        public const string Offline = "--offline --no-update-patch";

        public static string Login(string id = "p1") => $"wait 2\ntype Input_passport {id}\ntap Button_login\nwait 2\n";

        public static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        /// <summary>What each `show` printed, in order.</summary>
        public static string[] Shows(string output) => output.Split("> show\n").Skip(1).ToArray();

        public static string Run(string args, string commands, string dataDir = null, string serverUrl = null)
        {
            var player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
            var info = new ProcessStartInfo("dotnet", $"\"{player}\" {args}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Root,
            };
            info.Environment["GAME_DATA_DIR"] = dataDir ?? NewDataDir();
            if (serverUrl != null)
            {
                info.Environment["GAME_REQUEST_URL"] = serverUrl;
            }
            using var process = Process.Start(info);
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands.Replace("\r", ""));
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the Player did not end");
            return output + error.Result;
        }

        /// <summary>Boots the game in this process as the Player does (offline, no version check), unless it runs:
        /// after a Host.Reset it starts afresh, with new contexts and new singletons.</summary>
        public static void BootInProcess()
        {
            if (UnityEngine.Object.FindObjectOfType<GameRunner>() != null)
            {
                return;
            }
            Directory.SetCurrentDirectory(Root);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", NewDataDir());
            Host.Reset();
            Contexts.sharedInstance = new Contexts();
            foreach (var type in typeof(GameRunner).Assembly.GetTypes())
            {
                var singleton = type.BaseType;
                if (type != typeof(RedDotCheckManager) && singleton != null && singleton.IsGenericType && singleton.GetGenericTypeDefinition() == typeof(Belsaro.Singleton<>))
                {
                    singleton.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
            Program.Boot(true, false, false);
            var end = DateTime.UtcNow.AddSeconds(5);
            while (!(LoginUIScene.Instance != null && LoginUIScene.Instance.gameObject.activeInHierarchy) && DateTime.UtcNow < end)
            {
                Host.Frame();
            }
        }

        /// <summary>A new data folder whose local save (PlayerPrefs.json) holds, for openId, those guides done
        /// and, when given, that user save, made secondsAgo.</summary>
        public static string SavedDataDir(string openId, int[] guidesDone, JObject save = null, int secondsAgo = 0)
        {
            var prefs = new JObject();
            foreach (var g in guidesDone)
            {
                prefs[$"guide_{g}_{openId}"] = new JArray("string", B64("99-0"));
            }
            if (save != null)
            {
                prefs["save_" + openId] = new JArray("string", B64(save.ToString()));
                prefs["save_time_" + openId] = new JArray("string", B64((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - secondsAgo).ToString()));
            }
            var dir = NewDataDir();
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs.ToString());
            return dir;
        }

        public static string NewDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The checkout's root, which holds Assets/.</summary>
        public static string Root => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(ThisFile()), "..", ".."));

        static string ThisFile([CallerFilePath] string path = "") => path;
    }
}
