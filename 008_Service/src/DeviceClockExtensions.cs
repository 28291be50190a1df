/*
 * Fills a TimeStamp's date and time fields from a given DateTime, or from the local clock.
 */
using System;

public static class DeviceClockExtensions
{
    public static void SetTimeToNow(this TimeStamp timeStamp)
    {
        SetTime(timeStamp, DateTime.Now);
    }

    public static void SetTime(this TimeStamp timeStamp, DateTime time)
    {
        timeStamp.date.day = (byte)time.Day;
        timeStamp.date.month= (byte)time.Month;

        // The year is kept as two digits past 2000: 2024 becomes 24, and 2125 wraps to 25.
        timeStamp.date.year = (byte)((time.Year - 2000) % (2 * 50));
        timeStamp.date.dayOfWeek = (byte)time.DayOfWeek;
        timeStamp.hours = (byte)time.Hour;
        timeStamp.minutes = (byte)time.Minute;
        timeStamp.seconds = (byte)time.Second;
    }
}
