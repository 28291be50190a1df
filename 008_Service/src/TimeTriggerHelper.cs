using System;

/// <summary>
/// Time strings for TimeTrigger: ManualTime and AstronomicalOffset are stored as "minutes hours"
/// (as TimeTriggerReport.FormatManualTime and FormatAstroOffset read them).
/// </summary>
public static class TimeTriggerHelper
{
    /// <summary>A clock time as "minutes hours", e.g. 7:30 PM gives "30 19".</summary>
    public static string AsManualTimeString(DateTime time)
    {
        return time.Minute + " " + time.Hour;
    }

    /// <summary>
    /// A signed offset in minutes as "minutes hours"; both parts carry the sign, e.g. -90 gives
    /// "-30 -1" and -30 gives "-30 0".
    /// </summary>
    public static string AsMinuteString(int totalMinutes)
    {
        return (totalMinutes % 60) + " " + (totalMinutes / 60);
    }
}

/// <summary>
/// White spectrum as a percentage of the colour temperature range the natural show wizard offers
/// (1700 K = 0, 6500 K = 100).
/// </summary>
public static class WhiteSpectrumHelper
{
    private const double WarmestKelvin = 1700;
    private const double CoolestKelvin = 6500;

    public static double ConvertKelvinToPercent(int kelvin)
    {
        double percent = (kelvin - WarmestKelvin) / (CoolestKelvin - WarmestKelvin) * 100.0;
        return Math.Max(0.0, Math.Min(100.0, percent));
    }
}
