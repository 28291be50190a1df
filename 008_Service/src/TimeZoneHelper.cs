using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using NodaTime.TimeZones;

public class TimeZoneHelper
{
    /// <summary>
    /// Indicates whether the timezone has Daylight Savings
    /// </summary>
    public static bool HasDstThisYear(string timezoneID)
    {
        // Any zone-interval end falling inside the current year counts as a DST transition.
        IEnumerable<LocalDateTime> localEnds = GetYearTransitions(timezoneID, DateTime.Now.Year);
        return localEnds.Any();
    }

    /// <summary>
    /// Returns the double notation which expresses fractional hours and minutes in the timezone offset
    /// </summary>
    public static double ToDecimalHours(TimeSpan original)
    {
        int minutes = Math.Abs(original.Minutes);
        double min = minutes / 60.0;
        double hours = original.Hours;
        if (original < TimeSpan.Zero)
            hours -= min;
        else
            hours += min;

        return hours;
    }

    /// <summary>
    /// Computes the offsets using the timezone considering DST
    /// </summary>
    /// <param name="id">id of the time zone to use</param>
    public static TimeSpan GetCurrentUtcOffset(string id)
    {
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(id);
        return dateTimeZone.GetUtcOffset(NodaTime.SystemClock.Instance.GetCurrentInstant()).ToTimeSpan();
    }

    /// <summary>
    /// Computes the standard utc offset (assumes DST off)
    /// </summary>
    /// <param name="id">id of the time zone to use</param>
    public static TimeSpan GetEpochUtcOffset(string id)
    {
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(id);
        return dateTimeZone.GetUtcOffset(Instant.FromUnixTimeSeconds(0)).ToTimeSpan();
    }

    /// <summary>
    /// Returns the number of hours difference Daylight Savings makes in the timezone
    /// </summary>
    public static double GetDstShiftHours(string timezoneID)
    {
        // Zones without transitions this year report no shift.
        if (!HasDstThisYear(timezoneID))
            return 0;

        DateTimeZone zone = TzdbDateTimeZoneSource.Default.ForId(timezoneID);
        // The largest daylight saving amount among this year's zone intervals, in either
        // hemisphere.
        Instant firstInstant = new LocalDateTime(DateTime.Now.Year, 1, 1, 0, 0).InZoneLeniently(zone).ToInstant();
        Instant yearEndInstant = new LocalDateTime(DateTime.Now.Year + 1, 1, 1, 0, 0).InZoneLeniently(zone).ToInstant();

        return ToDecimalHours(zone.GetZoneIntervals(firstInstant, yearEndInstant).Max(x => x.Savings.ToTimeSpan()));
    }

    public static IEnumerable<LocalDateTime> GetYearTransitions(string id, int year)
    {
        DateTimeZone zone = TzdbDateTimeZoneSource.Default.ForId(id);
        // Lenient mapping keeps midnight valid even in zones whose clocks skip it.
        Instant firstInstant = new LocalDateTime(year, 1, 1, 0, 0).InZoneLeniently(zone).ToInstant();
        Instant yearEndInstant = new LocalDateTime(year + 1, 1, 1, 0, 0).InZoneLeniently(zone).ToInstant();

        IEnumerable<ZoneInterval> zoneIntervals = zone.GetZoneIntervals(firstInstant, yearEndInstant);
        // Only ends inside the requested year are kept, so the interval running past year end is
        // dropped.
        return zoneIntervals.Select(zoneInterval => zoneInterval.IsoLocalEnd).Where(localEnd => localEnd.Year == year);
    }

    public static CronDateTime BuildPrimaryDefinition()
    {
        CronDate dst = new CronDate() { DayOfWeek = ScheduleCodec.DayFieldByteFromCommaSeperatedString("0"), Month = ScheduleCodec.ToMonthMask("2"), CronDateOptions = 4 };
        CronDateTime newTimeSched = new CronDateTime();
        newTimeSched.Date = dst;
        newTimeSched.Hour = ScheduleCodec.DaysFieldByteFromCommaSeperatedString("2");
        newTimeSched.Minute = ScheduleCodec.ToDayMask64("0");
        return newTimeSched;
    }

    public static CronDateTime BuildSecondaryDefinition()
    {
        CronDate dst = new CronDate() { DayOfWeek = ScheduleCodec.DayFieldByteFromCommaSeperatedString("0"), Month = ScheduleCodec.ToMonthMask("10"), CronDateOptions = 2 };
        CronDateTime newTimeSched = new CronDateTime();
        newTimeSched.Date = dst;
        newTimeSched.Hour = ScheduleCodec.DaysFieldByteFromCommaSeperatedString("2");
        newTimeSched.Minute = ScheduleCodec.ToDayMask64("0");
        return newTimeSched;
    }

}
