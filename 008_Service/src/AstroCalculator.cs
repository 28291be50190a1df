using System;

/// <summary>
/// The year's range of sunrise and sunset at a place, in its local time: the earliest and latest
/// sunrise and the earliest and latest sunset over the days of a year (the sun crossing the given
/// zenith, 90.833 degrees for the usual sunrise and sunset), the latest ones moved on by the
/// daylight-saving shift. The time trigger publish orders a show's clock triggers around it.
/// </summary>
public static class AstroCalculator
{
    public static DaylightClampTimes Calculate(double latitude, double longitude, double zenith, double utcOffsetHours, double dstShiftHours)
    {
        double earliestRise = double.MaxValue, latestRise = double.MinValue, earliestSet = double.MaxValue, latestSet = double.MinValue;
        for (int day = 1; day <= 365; day++)
        {
            double? rise = SunEvent(day, latitude, longitude, zenith, true);
            double? set = SunEvent(day, latitude, longitude, zenith, false);
            if (rise.HasValue)
            {
                double local = Hours(rise.Value + utcOffsetHours);
                earliestRise = Math.Min(earliestRise, local);
                latestRise = Math.Max(latestRise, local);
            }
            if (set.HasValue)
            {
                double local = Hours(set.Value + utcOffsetHours);
                earliestSet = Math.Min(earliestSet, local);
                latestSet = Math.Max(latestSet, local);
            }
        }
        if (earliestRise == double.MaxValue || earliestSet == double.MaxValue)
        {
            throw new InvalidOperationException("The sun neither rises nor sets there.");
        }
        return new DaylightClampTimes(ToTimeOfDay(earliestRise), ToTimeOfDay(latestRise + dstShiftHours), ToTimeOfDay(earliestSet), ToTimeOfDay(latestSet + dstShiftHours));
    }

    /// <summary>
    /// The UTC hour the sun crosses the zenith rising or setting on that day of the year, or null
    /// where it stays above or below it all day.
    /// </summary>
    private static double? SunEvent(int dayOfYear, double latitude, double longitude, double zenith, bool rising)
    {
        double longitudeHour = longitude / 15;
        double t = dayOfYear + ((rising ? 6 : 18) - longitudeHour) / 24;
        double meanAnomaly = 0.9856 * t - 3.289;
        double trueLongitude = Degrees(meanAnomaly + 1.916 * Sin(meanAnomaly) + 0.020 * Sin(2 * meanAnomaly) + 282.634);
        double rightAscension = Degrees(Math.Atan(0.91764 * Math.Tan(Radians(trueLongitude))) * 180 / Math.PI);
        rightAscension += Math.Floor(trueLongitude / 90) * 90 - Math.Floor(rightAscension / 90) * 90;
        rightAscension /= 15;
        double sinDeclination = 0.39782 * Sin(trueLongitude);
        double cosDeclination = Math.Cos(Math.Asin(sinDeclination));
        double cosHourAngle = (Math.Cos(Radians(zenith)) - sinDeclination * Sin(latitude)) / (cosDeclination * Math.Cos(Radians(latitude)));
        if (cosHourAngle > 1 || cosHourAngle < -1)
        {
            return null;
        }
        double hourAngle = Math.Acos(cosHourAngle) * 180 / Math.PI;
        hourAngle = (rising ? 360 - hourAngle : hourAngle) / 15;
        double localMeanTime = hourAngle + rightAscension - 0.06571 * t - 6.622;
        return Hours(localMeanTime - longitudeHour);
    }

    private static TimeOfDay ToTimeOfDay(double hours)
    {
        int minutes = Math.Min((int)Math.Round(hours * 60), 23 * 60 + 59);
        return new TimeOfDay((byte)(minutes / 60), (byte)(minutes % 60));
    }

    private static double Hours(double hours)
    {
        return ((hours % 24) + 24) % 24;
    }

    private static double Degrees(double degrees)
    {
        return ((degrees % 360) + 360) % 360;
    }

    private static double Radians(double degrees)
    {
        return degrees * Math.PI / 180;
    }

    private static double Sin(double degrees)
    {
        return Math.Sin(Radians(degrees));
    }
}

/// <summary>
/// A value in the device protocol's fixed point (FixedPointValue): its floor, then four decimal
/// digits of what is above the floor, so 2.5 is 2 and 5000 and -1.25 is -2 and 7500.
/// </summary>
public static class GeoMath
{
    public static FixedPointValue EncodeLatitude(double value)
    {
        double floor = Math.Floor(value);
        return new FixedPointValue((short)floor, (ushort)((value - floor) * 10000d));
    }
}

/// <summary>
/// A show's enable modes in the time trigger publish: TimeTriggerEnableMode's values.
/// </summary>
public static class EnableMode
{
    public const Oblania.Data.Entities.TimeTriggerEnableMode Always = Oblania.Data.Entities.TimeTriggerEnableMode.RUN_ALWAYS;
    public const Oblania.Data.Entities.TimeTriggerEnableMode GroupControlled = Oblania.Data.Entities.TimeTriggerEnableMode.SHOW_WITH_GRP;
    public const Oblania.Data.Entities.TimeTriggerEnableMode Disabled = Oblania.Data.Entities.TimeTriggerEnableMode.AUTO_DISABLE;
}
