/*
 * Provides JSON and dynamic-object helpers and a formatter for durations. The formatter writes
 * seconds as hours, minutes and seconds, using either colons or localized unit words.
 */
using Belsaro;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Dynamic;
using System.Text;

public static class Utils
{
    // 因为 JToken 和 ExpandoObject 使用ContainsKey这个方法，去检测是否存在key，所以使用动态获取方法，统一使用这个ContainsKey
    public static bool DynamicContainsKey(dynamic obj, string key)
    {
        if (obj is JObject)
            return obj.ContainsKey(key);

        else if (obj is ExpandoObject)
        {
            var dictionary = (IDictionary<string, object>)obj;
            return dictionary.ContainsKey(key);
        }
        // Any other object counts as having the key when it has a public property with that name,
        // as anonymous parameter objects do.
        return obj.GetType().GetProperty(key) != null;
    }

    /// <summary>
    /// Leaves the target unchanged when the property is missing, so callers can pre-set a default.
    /// A value that cannot be converted to T throws.
    /// </summary>
    public static void TryGetValue<T>(this JObject jsonObj, string propertyName, ref T assignTarget)
    {
        JToken value;
        if (jsonObj.TryGetValue(propertyName, out value))
        {
            assignTarget = value.ToObject<T>();
        }
    }

    /// <summary>
    /// 将秒格式化成hh:nn:ss字符串
    /// </summary>
    /// <param name="seconds">总共多少秒</param>
    /// <param name="hasWord">是否带有时/分/秒 单位</param>
    public static string FormatSecondsToHHNNSS(int seconds, bool hasWord = false)
    {
        if (seconds < 0)
        {
            return "--";
        }
        // A negative count gives "--". Any other value goes to the unsigned overload.
        return FormatSecondsToHHNNSS((uint)seconds, hasWord);
    }

    public static string FormatSecondsToHHNNSS(uint seconds, bool hasWord = false)
    {
        if (seconds < 0)
        {
            return "--";
        }

        StringBuilder stringBuilder = new StringBuilder();

        // For example, 3725 seconds gives hours 1, minutes 125/60 = 2 and seconds 5, written as
        // "01:02:05". Hours of 100 or more are written in full with no cap.
        uint hours = seconds / 3600;
        if (hours < 10)
        {
            stringBuilder.Append(0);
        }
        stringBuilder.Append(hours);
        if (hasWord)
            stringBuilder.Append(Lang.Get("TIME_HOUR"));
        else
            stringBuilder.Append(':');

        uint minutes = (seconds % 3600) / 60;
        if (minutes < 10)
        {
            stringBuilder.Append(0);
        }
        stringBuilder.Append(minutes);
        if (hasWord)
            stringBuilder.Append(Lang.Get("TIME_MINUTE"));
        else
            stringBuilder.Append(':');

        uint sec = seconds % 60;
        if (sec < 10)
        {
            stringBuilder.Append(0);
        }
        stringBuilder.Append(sec);
        // With unit words, each part is followed by its localized unit. Without them, no separator
        // follows the seconds.
        if (hasWord)
            stringBuilder.Append(Lang.Get("TIME_SECOND"));

        return stringBuilder.ToString();
    }

}
