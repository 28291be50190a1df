using System;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// The time trigger screens' show settings: the weeks a monthly show can run in,
    /// the order of a show's triggers, and its times as shown and as stored. A trigger stores its manual time and its
    /// astronomical offset as "minutes hours" (008's TimeTriggerHelper writes them, TimeTriggerReport reads them); the
    /// screens show the manual time as a clock time ("7:30 PM") and the offset signed ("+1:30", "-0:15").
    /// </summary>
    public static class MonthlyOptions
    {
        public const string FirstWeek = "First Week";
        public const string SecondWeek = "Second Week";
        public const string ThirdWeek = "Third Week";
        public const string FourthWeek = "Fourth Week";
        public const string FifthWeek = "Fifth Week";
        public const string LastWeek = "Last Week";

        /// <summary>
        /// Two triggers of one type in the order the show runs them: manual triggers by their time of day,
        /// astronomical ones sunrise before sunset, then by their offset, loops by their start.
        /// </summary>
        public static int CompareTriggers(TimeTrigger x, TimeTrigger y)
        {
            switch (x.TimeTriggerType)
            {
                case TimeTriggerType.Manual:
                    return ToMinutes(x.ManualTime).CompareTo(ToMinutes(y.ManualTime));
                case TimeTriggerType.Astronomical:
                    if (x.AstronomicalSetting != y.AstronomicalSetting)
                        return x.AstronomicalSetting.CompareTo(y.AstronomicalSetting);
                    return ToMinutes(x.AstronomicalOffset).CompareTo(ToMinutes(y.AstronomicalOffset));
                default:
                    return x.LoopStart.CompareTo(y.LoopStart);
            }
        }

        /// <summary>A stored manual time ("30 19") as the screen shows it ("7:30 PM").</summary>
        public static string Format(string manualTime)
        {
            int minutes = ToMinutes(manualTime);
            return (DateTime.Today + TimeSpan.FromMinutes(minutes)).ToString("h:mm tt");
        }

        /// <summary>A clock time as typed ("7:30 PM") as the trigger stores it ("30 19").</summary>
        public static string Parse(string clockTime)
        {
            return TimeTriggerHelper.AsManualTimeString(DateTime.Parse(clockTime));
        }

        /// <summary>A stored astronomical offset ("-30 -1") as the screen shows it ("-1:30").</summary>
        public static string ToDisplayedOffset(string astronomicalOffset)
        {
            int minutes = ToMinutes(astronomicalOffset);
            return (minutes < 0 ? "-" : "+") + Math.Abs(minutes / 60) + ":" + Math.Abs(minutes % 60).ToString("D2");
        }

        /// <summary>A signed offset as shown ("-1:30") as the trigger stores it ("-30 -1").</summary>
        public static string ToStoredOffset(string offset)
        {
            // The screen accepts a sign, digits, a colon and digits; an empty part counts as 0.
            string[] parts = offset.Substring(1).Split(':');
            int minutes = Number(parts[0]) * 60 + Number(parts[1]);
            return TimeTriggerHelper.AsMinuteString(offset.StartsWith("-") ? -minutes : minutes);
        }

        private static int Number(string digits)
        {
            return digits.Length == 0 ? 0 : int.Parse(digits);
        }

        /// <summary>A stored "minutes hours" pair as minutes; none stored counts as 0.</summary>
        private static int ToMinutes(string stored)
        {
            if (string.IsNullOrEmpty(stored))
                return 0;
            string[] parts = stored.Split(' ');
            return int.Parse(parts[1]) * 60 + int.Parse(parts[0]);
        }
    }
}
