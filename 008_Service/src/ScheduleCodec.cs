/*
 * Turns schedule triggers entered as text into the packed bitmask records of a controller
 * schedule, and orders triggers around sunrise and sunset. Time strings are space-separated as
 * minute then hour, and a '-' anywhere marks an offset before the event. Helpers turn these
 * strings into signed minute counts, and turn comma lists of indexes into day, hour, minute and
 * month bit fields. BuildScheduleSegments splits a date range into per-month CronDate segments.
 * BuildScheduleRecord assembles one CronGroupEntry from a trigger's date action, its blackout
 * bytes and its manual, astronomical or loop timing. FilterEntriesByWindow narrows and widens the
 * daylight windows, then emits triggers bucket by bucket, each bucket sorted through
 * CompareEntries; nothing is stored between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Service.Utilities;
using Oblania.Data.Entities;

/// <summary>
/// Stateless helpers; the extension methods near the end let trigger sequences be split and tested
/// with method syntax.
/// </summary>
public static class ScheduleCodec
{
    private const string NoneString = "00 12";
    /// <summary>
    /// Each token is fetched from the resources on every access.
    /// DayOfWeekBitmaskStringtoDayOfWeekEnum tests the six tokens in this order and maps them to 1,
    /// 2, 4, 8, 16 and 32.
    /// </summary>
    public static string FirstFlagToken { get { return ResourceStrings.Get(16795); } }
    public static string SecondFlagToken { get { return ResourceStrings.Get(17010); } }
    public static string ThirdFlagToken { get { return ResourceStrings.Get(16961); } }
    public static string FourthFlagToken { get { return ResourceStrings.Get(16815); } }
    public static string FifthFlagToken { get { return ResourceStrings.Get(16830); } }
    public static string SixthFlagToken { get { return ResourceStrings.Get(16780); } }

    /// <summary>
    /// The second field becomes the TimeSpan's hour argument and the first its minute argument, so
    /// "30 14" gives 14:30. Today's date is added only so the result can be formatted with the
    /// "HH:mm" pattern. A string with fewer than two fields throws on indexing.
    /// </summary>
    public static string FormatHourMinuteText(string bytes)
    {
        var fields = bytes.Split(' ');
        var hours = Int32.Parse(fields[0]);
        var minutes = Int32.Parse(fields[1]);

        var timeString = new TimeSpan(minutes, hours, 0);
        var todayTimeString = DateTime.Today + timeString;
        return todayTimeString.ToString("HH:mm");
    }

    /// <summary>
    /// If parsing fails, the result is a single space rather than null, so callers can display it
    /// directly.
    /// </summary>
    public static string ToLocalizedTimeString(string utcString)
    {
        DateTime utcTime;
        if (DateTime.TryParse(utcString, out utcTime))
            return FormatMinuteHour(utcTime);
        return " ";
    }

    /// <summary>
    /// Writes the minute first, without padding, so 14:05 becomes "5:14".
    /// </summary>
    public static string FormatMinuteHour(DateTime utcTime)
    {
        return utcTime.Minute + ":" + utcTime.Hour;
    }

    /// <summary>
    /// The first field's absolute value is formatted with a resource format string and placed after
    /// the second field's value. For "15 2" the text starts "After 2 minutes, ". If either field is
    /// negative, the text starts with "-" instead of "After ".
    /// </summary>
    public static string ToXminYhour(string hourString)
    {
        var fields = hourString.Split(' ');
        var hours = Int32.Parse(fields[0]);
        var minutes = Int32.Parse(fields[1]);

        string timeString;
        if (hours < 0 || minutes < 0)
            timeString = "-";
        else
            timeString = "After ";

        timeString += Math.Abs(minutes) + " minutes, " + Math.Abs(hours).ToString(ResourceStrings.Get(27491));
        return timeString;
    }

    /// <summary>
    /// The offset is in minutes. -90 gives 1 hour and 30 minutes, and because the hours are
    /// non-zero and the offset is negative, the text is "30", then a resource separator, then "1".
    /// 90 gives "30:1", and -30 gives "-30:0".
    /// </summary>
    public static string TimeOffsetToTimeString(int offset)
    {
        var isNegative = offset < 0;
        var offsetHours = Math.Abs(offset)/60;
        var offsetMinutes = Math.Abs(offset)%60;

        string offsetTimeString;
        if (offsetHours == 0)
            offsetTimeString = ((isNegative) ? "-" : "") + offsetMinutes + ":" + offsetHours;
        else
            offsetTimeString = (isNegative) ? offsetMinutes + ResourceStrings.Get(16869) + offsetHours : offsetMinutes + ":" + offsetHours;

        return offsetTimeString;
    }

    public static string TimeOffsetStringToOfsetHourString(string hourString)
    {
        var fields = hourString.Split(':');
        // The sign is taken from the text rather than from the parsed number, so a first field of
        // "-0" still counts as negative.
        var meansNegative = fields[0].StartsWith("-");
        var offsetHours = Math.Abs(Int32.Parse(fields[0]));
        var offsetMinutes = Math.Abs(Int32.Parse(fields[1]));

        string offsetHourString;
        if (offsetHours == 0)
        {
            offsetHourString = "";
            if (meansNegative) offsetHourString = "-";
            // For "-0:30" this yields "-30 minutes".
            offsetHourString = offsetHourString + offsetMinutes + " minutes";
        }
        else
        {
            // The first field is parsed again here with its sign, so "2:15" becomes "15:2" and
            // "-2:15" becomes "15:-2".
            offsetHourString = offsetMinutes + ":" + Int32.Parse(fields[0]);
        }
        return offsetHourString;
    }

    /// <summary>
    /// Each comma-separated number is a position in the array from Enum.GetValues, not an enum
    /// value. The member found at that position is ORed in as a bit flag, so repeated numbers have
    /// no further effect. An empty string fails in Int32.Parse, and a position past the last member
    /// throws in GetValue.
    /// </summary>
    public static byte DayFieldByteFromCommaSeperatedString(string daysString)
    {
        var values = Enum.GetValues(typeof(DayOfWeekEnum));
        var dayOffsets = daysString.Split(',');
        byte dayField = 0x00;

        foreach (var dayOffset in dayOffsets)
        {
            var number = Int32.Parse(dayOffset);
            var internalValue = values.GetValue(number);
            var value = (int) internalValue;
            var byteValue = (byte) value;
            dayField |= byteValue;
        }
        return dayField;
    }

    /// <summary>
    /// Works like DayFieldByteFromCommaSeperatedString but for MonthOfYearEnum and with a 16-bit
    /// field. BuildScheduleSegments passes zero-based month numbers, so January is position 0.
    /// </summary>
    public static byte[] ToMonthMask(string monthString)
    {
        var values = Enum.GetValues(typeof(MonthOfYearEnum));
        var monthOffsets = monthString.Split(',');
        ushort monthField = 0x00;

        foreach (var monthOffset in monthOffsets)
        {
            var number = Int32.Parse(monthOffset);
            var internalValue = values.GetValue(number);
            var value = (int) internalValue;
            var ushortValue = (ushort) value;
            monthField |= ushortValue;
        }
        // BitConverter writes the two bytes in the platform's byte order.
        return BitConverter.GetBytes(monthField);
    }

    /// <summary>
    /// Each number n sets bit n directly through 2^n, so "0,13" gives 0x2001. BuildScheduleRecord
    /// uses it for the hour list.
    /// </summary>
    public static byte[] DaysFieldByteFromCommaSeperatedString(string daysString)
    {
        var dayOffsets = daysString.Split(',');
        uint monthField = 0x00;

        foreach (var monthOffset in dayOffsets)
        {
            var number = Int32.Parse(monthOffset);
            var valueToOr = (uint)Math.Pow(2, number);
            monthField |= valueToOr;
        }
        // Only the first three bytes are kept; on a little-endian platform these hold bits 0 to
        // 23, one per hour.
        return BitConverter.GetBytes(monthField).Take(3).ToArray();
    }

    /// <summary>
    /// Same bit-per-number scheme with 64 bits and all eight bytes returned. BuildScheduleRecord
    /// uses it for minutes 0 to 59.
    /// </summary>
    public static byte[] ToDayMask64(string daysString)
    {
        var timeOffsets = daysString.Split(',');
        ulong timesField = 0x00;

        foreach (var timeOffset in timeOffsets)
        {
            var number = Int32.Parse(timeOffset);
            var valueToOr = (ulong)Math.Pow(2, number);
            timesField |= valueToOr;
        }
        return BitConverter.GetBytes(timesField);
    }

    /// <summary>
    /// Encodes both the event and the sign of the offset in one code: 1 or 2 for sunrise, 4 or 8
    /// for sunset, with the larger value meaning the offset has no '-'.
    /// </summary>
    public static byte RepeatIntervalByteFromUiStrings(AstronomicalSettingType timeType, string scheduleRepeatString)
    {
        var isAfter = IsTimeOffsetPositive(scheduleRepeatString);
        var repeatByte = byte.MinValue;
        if (timeType == AstronomicalSettingType.Sunrise)
            repeatByte = isAfter ? (byte) 2 : (byte) 1;
        else if (timeType == AstronomicalSettingType.Sunset)
            repeatByte = isAfter ? (byte) 8 : (byte) 4;
        else
            throw new InvalidOperationException("Unsupported Time Trigger Entry Type");
        return repeatByte;
    }

    /// <summary>
    /// Returns the magnitude of a "minute hour" string in minutes. Both fields lose their sign
    /// before being combined, so the sign must be read separately with IsTimeOffsetPositive.
    /// </summary>
    public static ushort RepeatIntervalUshortFromUiStrings( string scheduleRepeatString)
    {
        var fields = scheduleRepeatString.Split(' ');
        var hourString = Int32.Parse(fields[0]);
        var minutesString = Int32.Parse(fields[1]);

        hourString = hourString < 0 ? hourString*-1 : hourString;
        minutesString = minutesString < 0 ? minutesString*-1 : minutesString;

        // Second field times 60 plus first field: "-15 1" gives 75.
        return (ushort) ((minutesString*60) + (hourString));
    }

    /// <summary>
    /// Restores the sign dropped by RepeatIntervalUshortFromUiStrings: "-15 1" gives -75 and "30 6"
    /// gives 390. FilterEntriesByWindow's helpers also use this to turn a clock time into minutes
    /// after midnight.
    /// </summary>
    public static int RepeatIntervalMinutesFromUiStrings(string scheduleRepeatString)
    {
        var repeatInterval = (int) RepeatIntervalUshortFromUiStrings(scheduleRepeatString);
        if (!IsTimeOffsetPositive(scheduleRepeatString))
            repeatInterval = repeatInterval*-1;
        return repeatInterval;
    }

    /// <summary>
    /// The year is stored as an offset from 2000, so 2024 becomes 24.
    /// </summary>
    public static CalendarDate ToDateStamp(DateTime dateTime)
    {
        var ret = new CalendarDate();
        ret.Year = (byte) (dateTime.Year -2000);
        ret.Month = (byte) dateTime.Month;
        ret.Day = (byte) dateTime.Day;
        return ret;
    }

    /// <summary>
    /// Gives the starting date that goes with a trigger entry's type. Continuous maps to
    /// 2000-01-01, which encodes as 0/1/1. DateRange uses StartDate, Monthly and Holiday use
    /// today's date, and any other type returns null.
    /// </summary>
    public static CalendarDate StructCurrentDateFromTimeTrigger(TimeTriggerEntry item)
    {
        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Continuous)
            return ToDateStamp(new DateTime(2000, 1, 1, 1, 1, 1));

        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.DateRange)
            return ToDateStamp(item.StartDate);

        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Monthly ||
            item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Holiday)
            return ToDateStamp(DateTime.Now);

        return null;
    }

    /// <summary>
    /// Reverse lookup from a resource token to a single bit. Text matching none of the six tokens
    /// throws.
    /// </summary>
    public static byte DayOfWeekBitmaskStringtoDayOfWeekEnum(string bitmask)
    {
        if (bitmask == FirstFlagToken) return 1;
        if (bitmask == SecondFlagToken) return 2;
        if (bitmask == ThirdFlagToken) return 4;
        if (bitmask == FourthFlagToken) return 8;
        if (bitmask == FifthFlagToken) return 16;
        if (bitmask == SixthFlagToken) return 32;

        throw new InvalidOperationException("DayOfWeekBitmaskStringtoDayOfWeekEnum Invalid bitmask");
    }

    /// <summary>
    /// Continuous and Monthly get the fixed far date 99/1/1, which is 2099-01-01 in ToDateStamp's
    /// offset-from-2000 encoding. DateRange uses EndDate. Every other type, Holiday included,
    /// returns null.
    /// </summary>
    public static CalendarDate StructNextDateFromTimeTrigger(TimeTriggerEntry item)
    {
        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Continuous ||
            item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Monthly)
        {
            var nextTime = new CalendarDate();
            nextTime.Year = 99;
            nextTime.Month = 1;
            nextTime.Day = 1;
            return nextTime;
        }

        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.DateRange)
        {
            return ToDateStamp(item.EndDate);
        }

        return null;
    }

    /// <summary>
    /// Builds the generic date action: every month, RunTime read as a comma list of DayOfWeekEnum
    /// positions, and for Monthly entries a CronDateOptions bit taken from the entry's Monthly
    /// token.
    /// </summary>
    public static CronDate StructActionFromTimeTrigger(TimeTriggerEntry item)
    {
        var action = new CronDate();
        // Positions 0 to 11 are ORed together, one per month.
        action.Month = ToMonthMask("0,1,2,3,4,5,6,7,8,9,10,11");
        action.DayOfWeek = DayFieldByteFromCommaSeperatedString(item.RunTime);

        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Monthly)
            action.CronDateOptions = DayOfWeekBitmaskStringtoDayOfWeekEnum(item.Monthly);
        return action;
    }

    /// <summary>
    /// Day numbers are 1-based: day d sets flag d-1, which ends up as bit (d-1)%8 of byte (d-1)/8
    /// in a 4-byte result. Day 10 sets bit 1 of byte 1. Numbers of 32 and above are skipped, while
    /// 0 or a negative number would index before the array and throw.
    /// </summary>
    private static byte[] ToXBitmask(int[] daysValue)
    {
        var values = new Boolean[32];
        foreach (var i in daysValue)
        {
            if (i < 32)
                values[i-1] = true;
        }
        return ToXBitmask(values);
    }

    /// <summary>
    /// True when both dates fall in the same month of the same year; the day and time play no part.
    /// </summary>
    private static bool IsEqualDateButPassTime(DateTime currentTime, DateTime newTime)
    {
        return true == (currentTime.Month == newTime.Month && currentTime.Year == newTime.Year);
    }

    /// <summary>
    /// True only when newTime's month directly follows currentTime's, including December to January
    /// of the next year.
    /// </summary>
    private static bool IsEqualDateButFutureTime(DateTime currentTime, DateTime newTime)
    {
        if (newTime.Year == currentTime.Year)
        {
            if (newTime.Month - currentTime.Month == 1)
                return true;
        }
        else
        {
            if (newTime.Year == (currentTime.Year + 1))
            {
                if (newTime.Month == 1 && currentTime.Month == 12)
                    return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// True when the span from currentTime to newTime covers at least a full year. That holds when
    /// the years differ by more than one, or by one with newTime on the same or a later day of the
    /// year. Within a single year it holds only for 1 January to 31 December.
    /// </summary>
    private static bool NoEstimationIfFutureOrPast(DateTime currentTime, DateTime newTime)
    {
        if ((newTime.Year - currentTime.Year) > 1)
            return true;

        if ((newTime.Year - currentTime.Year) == 1)
        {
            if (newTime.Month > currentTime.Month)
                return true;

            if (newTime.Month == currentTime.Month)
                if (newTime.Day >= currentTime.Day)
                    return true;
        }

        if (newTime.Year == currentTime.Year)
        {
            if (newTime.Month == 12)
                if (currentTime.Month == 1)
                    if (newTime.Day == 31)
                        if (currentTime.Day == 1)
                            return true;
        }

        return false;
    }

    /// <summary>
    /// Only DateRange entries are split; every other type becomes the single generic action. The
    /// range checks are tried in order: empty, same month, adjacent months, a year or more, and
    /// then the general case. The general case produces three segments: the first month's tail, the
    /// last month's head, and the months between.
    /// </summary>
    public static CronDate[] BuildScheduleSegments(TimeTriggerEntry item)
    {
        var actionsToReturn = new List<CronDate>();

        if (item.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.DateRange)
        {
            var currentIntervalTime = item.StartDate;
            // EndDate is exclusive, so the last day included is the day before it.
            var newIntervalTime = item.EndDate.AddDays(-1);

            // An empty range yields a single default CronDate.
            if (newIntervalTime < currentIntervalTime)
            {
                actionsToReturn.Add(new CronDate());
            }
            else
            {
                if (IsEqualDateButPassTime(currentIntervalTime, newIntervalTime))
                {
                    var singleDay = new CronDate();
                    var intervalDays = new List<int>();
                    // For 5 to 9 March, the month mask is built from index 2 and the day mask has
                    // days 5 to 9 set.
                    for (var i = currentIntervalTime.Day; i <= newIntervalTime.Day; i++)
                    {
                        intervalDays.Add(i);
                    }
                    singleDay.Month = ToMonthMask((currentIntervalTime.Month - 1).ToString());
                    singleDay.Day = ToXBitmask(intervalDays.ToArray());
                    actionsToReturn.Add(singleDay);
                }
                else if (IsEqualDateButFutureTime(currentIntervalTime, newIntervalTime))
                {
                    // The first segment runs from the start day through day 31 whatever the
                    // month's length, and the second runs from day 1 through the last included
                    // day.
                    var firstMonth = new CronDate();
                    firstMonth.Month = ToMonthMask((currentIntervalTime.Month - 1).ToString());
                    var intervalDays = new List<int>();
                    for (var i = currentIntervalTime.Day; i <= 31; i++)
                    {
                        intervalDays.Add(i);
                    }
                    firstMonth.Day = ToXBitmask(intervalDays.ToArray());

                    actionsToReturn.Add(firstMonth);

                    var secondMonth = new CronDate();
                    secondMonth.Month = ToMonthMask((newIntervalTime.Month - 1).ToString());
                    intervalDays.Clear();

                    for (var i = 1; i <= newIntervalTime.Day; i++)
                    {
                        intervalDays.Add(i);
                    }
                    secondMonth.Day = ToXBitmask(intervalDays.ToArray());

                    actionsToReturn.Add(secondMonth);
                }
                else if (NoEstimationIfFutureOrPast(currentIntervalTime, newIntervalTime))
                {
                    // A span of a year or more is reduced to the generic every-month action, which
                    // does not hold the range's own days.
                    actionsToReturn.Add(StructActionFromTimeTrigger(item));
                }
                else
                {
                    // Covers ranges of more than two months but less than a year. For 20 January
                    // to 11 April, this gives January days 20–31, April days 1–10, and a third
                    // segment for February and March.
                    var firstMonth = new CronDate();
                    firstMonth.Month = ToMonthMask((currentIntervalTime.Month - 1).ToString());
                    var intervalDays = new List<int>();
                    for (var i = currentIntervalTime.Day; i <= 31; i++)
                    {
                        intervalDays.Add(i);
                    }
                    firstMonth.Day = ToXBitmask(intervalDays.ToArray());

                    actionsToReturn.Add(firstMonth);

                    var secondMonth = new CronDate();
                    secondMonth.Month = ToMonthMask((newIntervalTime.Month - 1).ToString());
                    intervalDays.Clear();
                    for (var i = 1; i <= newIntervalTime.Day; i++)
                    {
                        intervalDays.Add(i);
                    }
                    secondMonth.Day = ToXBitmask(intervalDays.ToArray());

                    actionsToReturn.Add(secondMonth);

                    // Walks the month numbers strictly between the first and last month, wrapping
                    // from 12 back to 1. It collects zero-based indexes: for January to April that
                    // is "1,2". For March of one year to March of the next it is 3 to 11, then 0
                    // and 1.
                    var currentMonth = currentIntervalTime.Month + 1;
                    if (currentMonth == 13)
                        currentMonth = 1;
                    var monthsToEstimateString = "";

                    while (currentMonth != newIntervalTime.Month)
                    {
                        monthsToEstimateString += (currentMonth - 1).ToString() + ",";
                        currentMonth++;
                        if (currentMonth == 13)
                            currentMonth = 1;
                    }
                    monthsToEstimateString = monthsToEstimateString.TrimEnd(',');


                    var estimatingAction = new CronDate();
                    estimatingAction.Month = ToMonthMask(monthsToEstimateString);
                    // The middle months keep CronDate's default Day field and instead get a
                    // weekday field with its seven low bits set.
                    estimatingAction.DayOfWeek = 127;
                    actionsToReturn.Add(estimatingAction);
                }
            }
        }
        else
        {
            actionsToReturn.Add(StructActionFromTimeTrigger(item));
        }
        return actionsToReturn.ToArray();
    }

    /// <summary>
    /// Packs flags least significant bit first, eight per byte. The array length must be a multiple
    /// of 8 for every flag to land in a byte; the callers pass 32 or 128 flags, giving 4 or 16
    /// bytes.
    /// </summary>
    private static byte[] ToXBitmask(Boolean[] values)
    {
        var bytes = new byte[values.Length/8];
        var bitOffset = 0;
        var byteOffset = 0;
        for (var i = 0; i < (values.Length); i++)
        {

            if (values[i])
                bytes[byteOffset] |= (byte) (1 << bitOffset);

            bitOffset++;
            if (bitOffset == 8)
            {
                bitOffset = 0;
                byteOffset++;
            }
        }
        return bytes;
    }

    /// <summary>
    /// Each input byte is a bit number from 0 to 127 and sets that bit in a 16-byte mask. Bytes [0,
    /// 9] set bit 0 of byte 0 and bit 1 of byte 1. Any value above 127 throws.
    /// </summary>
    public static byte[] PackByteValuesToBits(byte[] times)
    {
        var values = new Boolean[128];
        for (var i = 0; i < (times.Length); i++)
        {
            var bitmask = times[i];
            if (bitmask > 127)
                throw new InvalidOperationException("ToXBitmask invalid bit");
            values[bitmask] = true;
        }
        return ToXBitmask(values);
    }

    /// <summary>
    /// Combines the entry's generic date action with the trigger's own timing. Blackout bits are
    /// set only when block has bytes. Manual and Loops fill the hour and minute masks of the
    /// CronDateTime, Astronomical fills Options, Offset and Zenith on the group entry, and any
    /// other trigger type throws.
    /// </summary>
    public static CronGroupEntry BuildScheduleRecord(TimeTrigger item, byte[] block)
    {
        var timeMask = StructActionFromTimeTrigger(item.TimeTriggerEntry);
        var ruleSet = new CronDateTime();
        ruleSet.Date = timeMask;
        var returnFrame = new CronGroupEntry();
        returnFrame.Timestamp = ruleSet;
        if (block.Length > 0)
            returnFrame.BlackoutCronDates = PackByteValuesToBits(block);

        if (item.TimeTriggerType == TimeTriggerType.Manual)
        {
            // ManualTime is "minutes hours", each field a comma list of its own, such as "0,30
            // 6,18".
            var fields = item.ManualTime.Split(' ');
            var minutesString = fields[0];
            var hoursString = fields[1];
            ruleSet.Hour = DaysFieldByteFromCommaSeperatedString(hoursString);
            ruleSet.Minute = ToDayMask64(minutesString);
        }
        else if (item.TimeTriggerType == TimeTriggerType.Astronomical)
        {
            // Options holds the event and whether the offset is before or after it, and Offset
            // holds only the unsigned minute count.
            returnFrame.Options = RepeatIntervalByteFromUiStrings(item.AstronomicalSetting, item.AstronomicalOffset);
            returnFrame.Offset = RepeatIntervalUshortFromUiStrings(item.AstronomicalOffset);
            returnFrame.Zenith = GeoMath.EncodeLatitude(90.8333);
        }
        else if (item.TimeTriggerType == TimeTriggerType.Loops)
        {
            var hoursString = "";
            // When start equals end, a fixed hour list from the resources is used instead of the
            // loop below.
            if (item.LoopStart == item.LoopEnd)
            {
                hoursString = ResourceStrings.Get(16738);
            }
            else
            {
                // Hours run from LoopStart up to but not including LoopEnd, wrapping at 24. Start
                // 22 and end 2 give 22, 23, 0 and 1. The check after the wrap stops the loop when
                // LoopEnd is 0.
                for (var hour = item.LoopStart; hour != item.LoopEnd; hour++)
                {
                    if (hour == 24)
                        hour = 0;
                    if (hour == item.LoopEnd)
                        break;
                    // The list is joined through resource format strings and then parsed by
                    // DaysFieldByteFromCommaSeperatedString.
                    if (hoursString == "")
                        hoursString = string.Format(ResourceStrings.Get(16548), hour);
                    else
                        hoursString = string.Format(ResourceStrings.Get(16544), hoursString, hour);
                }
            }

            var minutesString = "";
            // Minutes start at LoopOffset and step by LoopTime while below 60: offset 5 with step
            // 15 gives 5, 20, 35 and 50.
            for (var minute = item.LoopOffset; minute < 60; minute += item.LoopTime)
            {
                if (minutesString == "")
                    minutesString = string.Format(ResourceStrings.Get(16548), minute);
                else
                    minutesString = string.Format(ResourceStrings.Get(16544), minutesString, minute);
            }
            ruleSet.Hour = DaysFieldByteFromCommaSeperatedString(hoursString);
            ruleSet.Minute = ToDayMask64(minutesString);
        }
        else
        {
            throw new InvalidOperationException("Unknown Scheduled Type");
        }
        return returnFrame;
    }

    /// <summary>
    /// Sorts a copy, so the caller's sequence keeps its order. The items must all share one trigger
    /// type, because CompareEntries throws on mixed types.
    /// </summary>
    public static List<TimeTrigger> SortEntries(IEnumerable<TimeTrigger> items)
    {
        var listToSort = items.ToList();

        try
        {
        listToSort.Sort(CompareEntries);
        }
        catch (InvalidOperationException ex)
        {
            throw ex;
        }
        return listToSort;
    }

    /// <summary>
    /// Orders a mixed set of clock and astronomical triggers into the sequence they fire in during
    /// a day. The owning entry is taken from the first item, and its limits and offsets are applied
    /// to all items. Loop triggers, or a set lacking either kind, are rejected. An empty input
    /// comes back as an empty list before any check.
    /// </summary>
    public static List<TimeTrigger> FilterEntriesByWindow(IEnumerable<TimeTrigger> items, DaylightClampTimes update)
    {
        var listOfItems = (items as IList<TimeTrigger> ?? items.ToList());

        if (!listOfItems.Any())
            return listOfItems.ToList();

        var owner = listOfItems.First().TimeTriggerEntry;

        DaylightClampTimes newUpdate = null;
        if (update != null)
        {
            var before = new TimeOfDay(update.SunriseEarlyClamp.Hour, update.SunriseEarlyClamp.Minute);
            var after = new TimeOfDay(update.SunriseLateClamp.Hour, update.SunriseLateClamp.Minute);
            var beforenight = new TimeOfDay(update.SunsetEarlyClamp.Hour, update.SunsetEarlyClamp.Minute);
            var afternight = new TimeOfDay(update.SunsetLateClamp.Hour, update.SunsetLateClamp.Minute);
            // The clamp times are copied into a new object, so the narrowing and widening below do
            // not change the caller's update.
            newUpdate = new DaylightClampTimes(before, after, beforenight, afternight);
        }
        // First narrows each window to the owner's enabled sunrise and sunset limits.
        newUpdate = newUpdate != null ? ResolveTimeOfDayToTimespan(newUpdate, owner) : null;

        if (newUpdate != null)
        {
            // Then widens each window by the owner's astronomical offsets: early bounds shift by
            // the smallest offset of that event, late bounds by the largest.
            newUpdate.SunriseEarlyClamp = GetTimeOfDayOffset(newUpdate.SunriseEarlyClamp, owner, AstronomicalSettingType.Sunrise, false);
            newUpdate.SunriseLateClamp = GetTimeOfDayOffset(newUpdate.SunriseLateClamp, owner, AstronomicalSettingType.Sunrise, true);
            newUpdate.SunsetEarlyClamp = GetTimeOfDayOffset(newUpdate.SunsetEarlyClamp, owner, AstronomicalSettingType.Sunset, false);
            newUpdate.SunsetLateClamp = GetTimeOfDayOffset(newUpdate.SunsetLateClamp, owner, AstronomicalSettingType.Sunset, true);
        }

        var returns = new List<TimeTrigger>();

        if (!listOfItems.HasDateAndWeekdayEntries())
            throw new InvalidOperationException("Cant schedule either no change of timerange or some items clash");

        var astroAndClock = listOfItems.SelectDateEntries().ToArray();
        var clockAlone = listOfItems.SelectWeekdayEntries().ToArray();

        // Two shortcuts need no window. If every clock time's formatted text contains the first
        // marker and all astronomical triggers are at sunset, clock triggers go first. With the
        // second marker and only sunrise triggers, astronomical ones go first.
        if (clockAlone.AllWeekdayEntriesHaveFirstMarker() && astroAndClock.AllEntriesHaveSecondMode())
        {
            returns.AddRange(SortEntries(clockAlone));
            returns.AddRange(SortEntries(astroAndClock));
            return returns;
        }
        if (clockAlone.AllWeekdayEntriesHaveSecondMarker() && astroAndClock.AllEntriesHaveFirstMode())
        {
            returns.AddRange(SortEntries(astroAndClock));
            returns.AddRange(SortEntries(clockAlone));
            return returns;
        }

        // Otherwise a window is required. For each event that has triggers, no clock time may fall
        // strictly inside that event's window.
        if (newUpdate == null
            || !(astroAndClock.AllEntriesHaveSecondMode() || HasNoClockEntryInRange(listOfItems, newUpdate.SunriseEarlyClamp, newUpdate.SunriseLateClamp))
            || !(astroAndClock.AllEntriesHaveFirstMode() || HasNoClockEntryInRange(listOfItems, newUpdate.SunsetEarlyClamp, newUpdate.SunsetLateClamp)))
            throw new InvalidOperationException("Cant schedule either no change of timerange or some items clash");

        // Buckets in order: clock times up to the early sunrise bound, then sunrise triggers,
        // clock times between the sunrise and sunset windows, sunset triggers, and clock times
        // from the late sunset bound to 23:59. Bounds are inclusive here but were exclusive in the
        // clash check, so a clock time exactly on a bound is placed.
        returns.AddRange(SortEntries(clockAlone.Where(c => IsInTimeRange(c.ManualTime, new TimeOfDay(0, 0),
                newUpdate.SunriseEarlyClamp))));

        returns.AddRange(SortEntries(astroAndClock.Where(c => c.AstronomicalSetting == AstronomicalSettingType.Sunrise)));

        returns.AddRange(SortEntries(clockAlone.Where(c => IsInTimeRange(c.ManualTime, newUpdate.SunriseLateClamp,
                newUpdate.SunsetEarlyClamp))));

        returns.AddRange(SortEntries(astroAndClock.Where(c => c.AstronomicalSetting == AstronomicalSettingType.Sunset)));

        returns.AddRange(SortEntries(clockAlone.Where(c => IsInTimeRange(c.ManualTime, newUpdate.SunsetLateClamp,
                new TimeOfDay(23, 59)))));

        return returns;
    }

    /// <summary>
    /// Returns the time unchanged when the owner has no astronomical trigger for this event. The
    /// offsets are signed minutes, so a before-offset of -20 pulls an early bound from 06:00 to
    /// 05:40.
    /// </summary>
    private static TimeOfDay GetTimeOfDayOffset(TimeOfDay inTimeOfDay, TimeTriggerEntry owner, AstronomicalSettingType mode, bool useLatest)
    {
        var offsets = owner.TimeTriggers
            .Where(e => e.TimeTriggerType == TimeTriggerType.Astronomical && e.AstronomicalSetting == mode)
            .Select(e => RepeatIntervalMinutesFromUiStrings(e.AstronomicalOffset));
        if (offsets.Any())
        {
            var offset = useLatest ? offsets.Max() : offsets.Min();
            return ShiftTimeOfDay(inTimeOfDay, offset);
        }
        return inTimeOfDay;
    }

    /// <summary>
    /// Clamps to the same day: 23:50 plus 30 minutes is 1460, which is held at 1439, giving 23:59.
    /// </summary>
    private static TimeOfDay ShiftTimeOfDay(TimeOfDay time, int offset)
    {
        var minutes = time.Hour*60 + time.Minute;
        minutes += offset;
        if (minutes < 0)
            minutes = 0;
        if (minutes > 1439)
            minutes = 1439;
        return new TimeOfDay((byte) (minutes/60), (byte) (minutes%60));
    }

    /// <summary>
    /// Changes and returns the very object it is given; FilterEntriesByWindow passes its own copy.
    /// </summary>
    private static DaylightClampTimes ResolveTimeOfDayToTimespan(DaylightClampTimes timeOfDayUpdate, TimeTriggerEntry owner)
    {
        var newUpdate = timeOfDayUpdate;

        if (owner.ClampSunriseEnable)
        {
            // The owner's limits bound the astro time, so the window is only ever narrowed: the
            // "before" bound moves up to the owner's start, and the "after" bound down to its end.
            if (IsEarlier(timeOfDayUpdate.SunriseEarlyClamp, ToTimeOfDay(owner.ClampSunriseMin)))
                newUpdate.SunriseEarlyClamp = ToTimeOfDay(owner.ClampSunriseMin);
            if (IsEarlier(ToTimeOfDay(owner.ClampSunriseMax), timeOfDayUpdate.SunriseLateClamp))
                newUpdate.SunriseLateClamp = ToTimeOfDay(owner.ClampSunriseMax);
        }
        if (owner.ClampSunsetEnable)
        {
            if (IsEarlier(timeOfDayUpdate.SunsetEarlyClamp, ToTimeOfDay(owner.ClampSunsetMin)))
                newUpdate.SunsetEarlyClamp = ToTimeOfDay(owner.ClampSunsetMin);
            if (IsEarlier(ToTimeOfDay(owner.ClampSunsetMax), timeOfDayUpdate.SunsetLateClamp))
                newUpdate.SunsetLateClamp = ToTimeOfDay(owner.ClampSunsetMax);
        }

        return newUpdate;
    }

    /// <summary>
    /// Keeps only hour and minute; date and seconds are dropped.
    /// </summary>
    private static TimeOfDay ToTimeOfDay(DateTime time)
    {
        return new TimeOfDay((byte) time.Hour, (byte) time.Minute);
    }

    /// <summary>
    /// Strict comparison in minutes since midnight; equal times give false.
    /// </summary>
    private static bool IsEarlier(TimeOfDay first, TimeOfDay second)
    {
        var firstMinutes = first.Hour*60 + first.Minute;
        var secondMinutes = second.Hour*60 + second.Minute;
        return firstMinutes < secondMinutes;
    }

    /// <summary>
    /// Clock times are read as minutes after midnight ("30 6" is 390). Only times strictly between
    /// begin and end count, so one equal to a bound does not clash.
    /// </summary>
    private static bool HasNoClockEntryInRange(IEnumerable<TimeTrigger> items, TimeOfDay begin, TimeOfDay end)
    {
        var startMinute = begin.Hour*60 + begin.Minute;
        var endMinute = end.Hour*60 + end.Minute;
        var minutes = items
            .Where(c => c.TimeTriggerType == TimeTriggerType.Manual)
            .Select(c => RepeatIntervalMinutesFromUiStrings(c.ManualTime));
        return !minutes.Any(m => m > startMinute && m < endMinute);
    }

    /// <summary>
    /// Inclusive at both ends. okay is a "minute hour" clock string, converted the same way as in
    /// HasNoClockEntryInRange.
    /// </summary>
    private static bool IsInTimeRange(string okay, TimeOfDay begin, TimeOfDay end)
    {
        var beginMinutes = begin.Hour*60 + begin.Minute;
        var endMinutes = end.Hour*60 + end.Minute;
        var actual = RepeatIntervalMinutesFromUiStrings(okay);

        return beginMinutes <= actual && actual <= endMinutes;
    }

    /// <summary>
    /// Returns false for any list; the items are not read.
    /// </summary>
    public static bool IsNeverMatched(List<TimeTrigger> items)
    {
        return false;
    }

    /// <summary>
    /// Dispatches on the shared trigger type. Mixed types, or a type other than Manual,
    /// Astronomical or Loops, throw.
    /// </summary>
    public static int CompareEntries(TimeTrigger x, TimeTrigger y)
    {
        if (x.TimeTriggerType != y.TimeTriggerType)
            throw new InvalidOperationException("cannot compare different trigger types");

        if (x.TimeTriggerType == TimeTriggerType.Manual)
        {
            return CompareClockTriggers(x, y);
        }

        if (x.TimeTriggerType == TimeTriggerType.Astronomical)
        {
            return CompareAstroTriggers(x, y);
        }

        if (x.TimeTriggerType == TimeTriggerType.Loops)
        {
            return CompareIntervalTriggers(x, y);
        }

        throw new InvalidOperationException("TimeTriggerController is null or not supported type");
    }

    /// <summary>
    /// Lazily selects astronomical triggers, which FilterEntriesByWindow treats as its astronomical
    /// bucket.
    /// </summary>
    public static IEnumerable<TimeTrigger> SelectDateEntries(this IEnumerable<TimeTrigger> items)
    {
        return items.Where(item => item.TimeTriggerType == TimeTriggerType.Astronomical);
    }

    /// <summary>
    /// Lazily selects manual triggers, the clock bucket in FilterEntriesByWindow.
    /// </summary>
    public static IEnumerable<TimeTrigger> SelectWeekdayEntries(this IEnumerable<TimeTrigger> items)
    {
        return items.Where(item => item.TimeTriggerType == TimeTriggerType.Manual);
    }

    /// <summary>
    /// True only when there are no loop triggers and at least one astronomical and one manual
    /// trigger.
    /// </summary>
    public static bool HasDateAndWeekdayEntries(this IEnumerable<TimeTrigger> items)
    {
        var listOfItems = items as TimeTrigger[] ?? items.ToArray();
        if (listOfItems.Any(c => c.TimeTriggerType == TimeTriggerType.Loops))
            return false;

        if (listOfItems.SelectDateEntries().Any() && listOfItems.SelectWeekdayEntries().Any())
            return true;

        return false;
    }

    /// <summary>
    /// True when every item is astronomical and set to sunrise; an empty sequence also gives true.
    /// </summary>
    public static bool AllEntriesHaveFirstMode(this IEnumerable<TimeTrigger> items)
    {
        var _items = items as TimeTrigger[] ?? items.ToArray();
        if (_items.Count() != _items.SelectDateEntries().Count())
            return false;

        if (_items.Count() == _items.Count(c => c.AstronomicalSetting == AstronomicalSettingType.Sunrise))
            return true;

        return false;
    }

    /// <summary>
    /// Same test as AllEntriesHaveFirstMode, but for sunset.
    /// </summary>
    public static bool AllEntriesHaveSecondMode(this IEnumerable<TimeTrigger> items)
    {
        var _items = items as TimeTrigger[] ?? items.ToArray();
        if (_items.Count() != _items.SelectDateEntries().Count())
            return false;

        if (_items.Count() == _items.Count(c => c.AstronomicalSetting == AstronomicalSettingType.Sunset))
            return true;

        return false;
    }

    /// <summary>
    /// True when every item is manual, has a ManualTime, and its "HH:mm" text contains the resource
    /// marker; an empty sequence gives true.
    /// </summary>
    public static bool AllWeekdayEntriesHaveFirstMarker(this IEnumerable<TimeTrigger> items)
    {
        var _items = items as TimeTrigger[] ?? items.ToArray();
        if (_items.Count() != _items.SelectWeekdayEntries().Count())
            return false;

        if (_items.Count() == _items.Count(c => c.ManualTime != null && FormatHourMinuteText(c.ManualTime).Contains(ResourceStrings.Get(16480))))
            return true;

        return false;
    }

    /// <summary>
    /// Same test as AllWeekdayEntriesHaveFirstMarker with the second resource marker.
    /// </summary>
    public static bool AllWeekdayEntriesHaveSecondMarker(this IEnumerable<TimeTrigger> items)
    {
        var _items = items as TimeTrigger[] ?? items.ToArray();
        if (_items.Count() != _items.SelectWeekdayEntries().Count())
            return false;

        if (_items.Count() == _items.Count(c => c.ManualTime != null && FormatHourMinuteText(c.ManualTime).Contains(ResourceStrings.Get(16509))))
            return true;

        return false;
    }

    /// <summary>
    /// Returns 0, meaning equal, for non-manual items, missing times, or any exception, so such
    /// items keep no defined order.
    /// </summary>
    static int CompareClockTriggers(TimeTrigger x, TimeTrigger y)
    {
        if (x.TimeTriggerType != TimeTriggerType.Manual || y.TimeTriggerType != TimeTriggerType.Manual)
            return 0;

        if (x.ManualTime == null || y.ManualTime == null)
            return 0;

        try
        {
            return StringTimeCompare(x.ManualTime, y.ManualTime);
        }
        catch (Exception) { }
        return 0;
    }

    /// <summary>
    /// Orders by LoopStart, then by LoopOffset; LoopEnd and LoopTime are not compared, so items
    /// that differ only there count as equal.
    /// </summary>
    static int CompareIntervalTriggers(TimeTrigger x, TimeTrigger y)
    {
        if (x.TimeTriggerType != TimeTriggerType.Loops || y.TimeTriggerType != TimeTriggerType.Loops)
        {
            throw new Exception("Sorting trigger " + x.TimeTriggerType + " against " + y.TimeTriggerType);
        }

        if (x.LoopStart == y.LoopStart)
        {
            if (x.LoopOffset == y.LoopOffset)
                return 0;
            if (x.LoopOffset < y.LoopOffset)
                return -1;
            return 1;
        }
        if (x.LoopStart < y.LoopStart)
            return -1;
        return 1;
    }

    /// <summary>
    /// Sunrise sorts before any other setting; within the same setting, the order follows the
    /// offset strings.
    /// </summary>
    static int CompareAstroTriggers(TimeTrigger x, TimeTrigger y)
    {
        if (x.AstronomicalSetting == y.AstronomicalSetting)
        {
            return StringTimeCompare(x.AstronomicalOffset, y.AstronomicalOffset);
        }

        if (x.AstronomicalSetting == AstronomicalSettingType.Sunrise)
            return -1;

        return 1;
    }

    /// <summary>
    /// Compares two "minute hour" offsets as signed times. Every '-' is removed before parsing, and
    /// only the first comma item of each field is used.
    /// </summary>
    static int StringTimeCompare(string tx, string ty)
    {
        try
        {
            var isNegx = tx.Contains('-');
            tx = tx.Replace("-", string.Empty);

            var isNegy = ty.Contains('-');
            ty = ty.Replace("-", string.Empty);

            // The second field gives the hour and the first gives the minute, matching the layout
            // used throughout this class.
            var _tx = tx.Split(' ')[1].Split(',')[0];
            var _txx = tx.Split(' ')[0].Split(',')[0];

            var _ty = ty.Split(' ')[1].Split(',')[0];
            var _tyy = ty.Split(' ')[0].Split(',')[0];

            var x = new DateTime(1, 1, 1, Int32.Parse(_tx), Int32.Parse(_txx), 0);
            var y = new DateTime(1, 1, 1, Int32.Parse(_ty), Int32.Parse(_tyy), 0);
            // When both are negative, a larger magnitude sorts first, so "-30 0" comes before "-10
            // 0". When only one is negative, it comes first.
            if (isNegx && isNegy)
                return x.CompareTo(y)*-1;

            if (!isNegx && !isNegy)
                return x.CompareTo(y);

            return isNegx ? -1 : 1;
        }
        catch (Exception ex)
        {
            // A parse failure or an hour outside 0–23 is logged, and the two values then compare
            // as equal.
            AppLog.Logger.WriteDebug(ex.Message);
        }

        return 0;
    }

    /// <summary>
    /// Looks for '-' anywhere in the string, so "0 0" counts as positive.
    /// </summary>
    static bool IsTimeOffsetPositive(string okay)
    {
        return !okay.Contains('-');
    }
}
