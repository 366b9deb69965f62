// Stand-in for the game server: parses the command line and runs GameServer.Server until stopped.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            int minVersion = 0;
            string upgradeUrl = null;
            for (int i = 0; i < args.Length; i++)
            {
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": port = int.Parse(next); i++; break;
                    case "--min-version": minVersion = int.Parse(next); i++; break;
                    case "--upgrade-url": upgradeUrl = next; i++; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--port 8080] [--min-version N --upgrade-url URL]");
                        return 2;
                }
            }

            Server server = Server.Start(port, minVersion, upgradeUrl);
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
