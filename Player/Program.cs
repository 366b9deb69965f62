// The start: does the Unity host's part. It builds the objects the game's Unity scene held, runs frames
// in real time and takes one typed command a line from stdin (see README, "Playing from the Player").
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Each flag is on when its argument is present, except the update patch, which is on
        // unless "--no-update-patch" is given.
        Boot(args.Contains("--offline"), args.Contains("--custom-login"), !args.Contains("--no-update-patch"));
        var lines = new BlockingCollection<string>();
        // Stdin is read on a background thread so the frame loop never blocks on ReadLine;
        // CompleteAdding marks the end of input.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        // At most one command runs per pass. With none waiting, the Player waits one sixtieth of a
        // second. The loop stops on a quit request, a command returning false, or the end of input
        // once the queue is empty.
        while (!Host.QuitRequested)
        {
            if (lines.TryTake(out var line))
            {
                // Echoes the command so the output reads as a transcript.
                Console.WriteLine("> " + line);
                if (!Command(line))
                {
                    break;
                }
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            else
            {
                Host.Wait(1f / 60);
            }
        }
        return 0;
    }

    /// <summary>Creates the scene's objects; GameRunner's Awake then boots the game.</summary>
    public static void Boot(bool offlineMode, bool customLoginMode, bool enableUpdatePatch)
    {
        new GameObject("ECSController").AddComponent<ECSController>();
        new GameObject("ClientEventListener").AddComponent<ClientEventListener>();
        new GameObject("MonsterFields").transform.SetParent(new GameObject("WorldRoot").AddComponent<WorldRoot>().transform);
        var runnerObject = new GameObject("GameRunner");
        // Setting the flags while the object is inactive lets GameRunner's Awake, which runs on
        // activation, see them.
        runnerObject.SetActive(false);
        var runner = runnerObject.AddComponent<GameRunner>();
        runner.OfflineMode = offlineMode;
        runner.CustomLoginMode = customLoginMode;
        runner.EnableUpdatePatch = enableUpdatePatch;
        runnerObject.SetActive(true);
        Host.Frame();
    }

    /// <summary>Runs one typed command; false when it ends the Player.</summary>
    public static bool Command(string line)
    {
        // Splits into at most three parts, so "type name some text" gives ["type", "name", "some
        // text"] with the text's spaces kept.
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return true;
        }
        switch (parts[0])
        {
            case "tap":
                Console.WriteLine(Host.Tap(parts[1]) ? "tapped " + parts[1] : "no control " + parts[1]);
                break;
            case "type":
                Console.WriteLine(Host.Type(parts[1], parts.Length > 2 ? parts[2] : "") ? "typed " + parts[1] : "no input " + parts[1]);
                break;
            case "wait":
                // The number is parsed in the invariant culture, so "0.5" reads the same
                // everywhere; wait returns without the extra frame below.
                Host.Wait(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return !Host.QuitRequested;
            case "show":
                Console.Write(Host.Show());
                break;
            case "key":
                // Other names are matched to KeyCode ignoring case, e.g. "space" gives
                // KeyCode.Space.
                Host.Key(parts[1] == "escape" ? KeyCode.Escape : Enum.Parse<KeyCode>(parts[1], true));
                break;
            case "focus":
                Host.Focus(bool.Parse(parts[1]));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command " + parts[0]);
                break;
        }
        // Every command that reaches here is followed by one frame, so its effect is in place
        // before the next command.
        Host.Frame();
        return !Host.QuitRequested;
    }
}
