using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Xunit;

// Tests that boot the game share its statics and the Player's files: none of them run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Runs the Player as a player would: its own scene setup, typed commands, its printed output.</summary>
    public static class PlayerRun
    {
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
