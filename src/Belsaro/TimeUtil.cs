/*
 * Game time. now is the server's Unix time in seconds: Initialize takes the server's time and keeps
 * its offset from the local clock, and until then now is the local clock's. frameDeltaTime is the
 * length of the current frame in seconds.
 */
using System;
using System.Text;
using Belsaro;
using UnityEngine;

public static class TimeUtil
{
    private static double _server_offset = 0;

    public static int now
    {
        get { return (int)(LocalSeconds() + _server_offset); }
    }

    public static float frameDeltaTime
    {
        get { return Time.deltaTime; }
    }

    public static void Initialize(double serverTime)
    {
        _server_offset = serverTime - LocalSeconds();
    }

    /// <summary>
    /// Writes seconds as "HH:MM:SS", hours not capped, e.g. 3725 gives "01:02:05". hasWord puts the
    /// TIME_HOUR/TIME_MINUTE/TIME_SECOND texts after the parts instead of colons; omitZeroHour
    /// leaves the hours out while they are 0.
    /// </summary>
    public static string GetTimeStrHHMMSS(int seconds, bool hasWord, bool omitZeroHour)
    {
        int hours = seconds / 3600;
        int minutes = seconds % 3600 / 60;
        var sb = new StringBuilder();
        if (hours > 0 || !omitZeroHour)
            sb.Append(hours.ToString("00")).Append(hasWord ? Lang.Get("TIME_HOUR") : ":");
        sb.Append(minutes.ToString("00")).Append(hasWord ? Lang.Get("TIME_MINUTE") : ":");
        sb.Append((seconds % 60).ToString("00"));
        if (hasWord)
            sb.Append(Lang.Get("TIME_SECOND"));
        return sb.ToString();
    }

    private static double LocalSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
    }
}
