using System;

/// <summary>
/// Text helpers for times and counts.
/// </summary>
public static class StringUtil
{
    public static string[] Split(string str, string separator)
    {
        return str.Split(new[] { separator }, StringSplitOptions.None);
    }

    /// <summary>
    /// Seconds since 1970 (UTC), the unit of every time the server sends.
    /// </summary>
    public static int GetTimeStamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static DateTime ConvertIntDateTime(long time)
    {
        return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
    }

    public static string timeFormat(float time)
    {
        return timeFormat(time, true, false);
    }

    /// <summary>
    /// A count of seconds as HH:MM:SS; without showHour an hour-less time is MM:SS, and showDay
    /// puts whole days in front.
    /// </summary>
    public static string timeFormat(float time, bool showHour, bool showDay)
    {
        long t = time > 0 ? (long)time : 0;
        string day = string.Empty;
        if (showDay && t >= 86400)
        {
            day = t / 86400 + "天";
            t %= 86400;
        }
        long hour = t / 3600;
        long minute = t % 3600 / 60;
        long second = t % 60;
        if (showHour || hour > 0 || day.Length > 0)
        {
            return string.Format("{0}{1:00}:{2:00}:{3:00}", day, hour, minute, second);
        }
        return string.Format("{0:00}:{1:00}", minute, second);
    }

    /// <summary>
    /// Large counts in units of ten thousand (万).
    /// </summary>
    public static string formatCount(long count)
    {
        if (count >= 100000)
        {
            return count / 10000 + "万";
        }
        return count.ToString();
    }

    public static string format(double value)
    {
        return value.ToString("0.##");
    }
}
