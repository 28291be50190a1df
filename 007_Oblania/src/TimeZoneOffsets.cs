using System;
using NodaTime;

/// <summary>
/// A time zone's offset from UTC now (daylight saving time included), as the time trigger settings show it beside the
/// installation's time zone; the zone is a tz database id. (008's TimeZoneHelper.GetCurrentUtcOffset does the same for
/// the service layer.)
/// </summary>
public static class TimeZoneOffsets
{
    public static TimeSpan GetUtcOffset(string timeZoneId)
    {
        return DateTimeZoneProviders.Tzdb[timeZoneId].GetUtcOffset(NodaTime.SystemClock.Instance.GetCurrentInstant()).ToTimeSpan();
    }
}
