/*
 * Generates a light schedule on an Alias: a rise pass that steps colour temperature and intensity
 * up from the wake values to the sleep values, a set pass that steps them back down, and an
 * optional single extra block. AddScheduleBlocks validates the inputs, derives the step size,
 * reserves capacity on the project, then sends each pass to the relative builder (offset string
 * plus BlockMode) or the absolute builder (clock time). Both builders emit one block per step
 * through AddBlock, which creates the channel entry, a uniquely named schedule dependency and one
 * Block per light group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

public static class ScheduleExtensions
{
    /// <summary>
    /// Returns null without touching the alias when a check fails. wakeTimeMin and sleepTimeMin
    /// reach AddBlock as colour temperature, which is converted from Kelvin, and the sensitivities
    /// reach it as intensity.
    /// </summary>
    public static Alias AddScheduleBlocks(this Alias this_obj, IEnumerable<ControlItem> lights, int wakeTimeMin = 2300,
                                          int wakeSensitivity = 80,
                                          int sleepTimeMin = 4200,
                                          int sleepSensitivity = 100,
                                          bool relativeRise = false, bool relativeSet = false,
                                          string sunriseTime = "5:00 AM", string sunsetTime = "5:00 PM",
                                          string defaultSunrise = "-0:30", string defaultSunset = "-0:30",
                                          bool nightMode = false,
                                          int maxBrightness = 2700,
                                          bool wakeUpAt11 = false, string wakeUpTime = "11:00 PM")
    {
        // Equal wake and sleep values are allowed; each pass then adds only its final block.
        if (wakeTimeMin > sleepTimeMin)
        {
            return null;
        }

        if (wakeSensitivity > sleepSensitivity)
        {
            return null;
        }

        // Clock times are checked only for passes that use them; a relative pass validates its
        // offset later and throws instead of returning null.
        if (!relativeRise)
        {
            if (sunriseTime == null || !sunriseTime.IsValidTime())
            {
                //User has entered data that is not a valid time. In this case, return
                return null;
            }
        }

        if (!relativeSet)
        {
            if (sunsetTime == null || !sunsetTime.IsValidTime())
            {
                //User has entered data that is not a valid time. In this case, return
                return null;
            }
        }

        int saturationSeconds = 60;

        int wakeDiffSeconds = sleepTimeMin - wakeTimeMin;
        // Step size. With the defaults, 1900 / 60 ≈ 31.67, which is under the cap of 40. A range
        // above 2400 hits the cap, for example 4000 gives 40.
        double secondsPerIncrement = Math.Min((double)wakeDiffSeconds / saturationSeconds, 40);
        // Step count: 60 whenever the cap is not hit (1900 / 31.67 = 60), otherwise range / 40
        // (4000 / 40 = 100).
        saturationSeconds = secondsPerIncrement != 0 ? Convert.ToInt32(wakeDiffSeconds / secondsPerIncrement) : 0;
        // With the defaults, (100 - 80) / 60 ≈ 0.333. Each loop step adds five times this, so 12
        // steps take intensity from 80 to 100.
        double percentIncrememntPerSecond = (saturationSeconds != 0) ? ((double)(sleepSensitivity - wakeSensitivity) / saturationSeconds) : 0;

        // When wake equals sleep, secondsPerIncrement is zero and only the fixed part of the count
        // is used.
        int maxSecondsBetweenChecks = Convert.ToInt32((secondsPerIncrement != 0 ? ((2 * (sleepTimeMin - wakeTimeMin)) / (5 * secondsPerIncrement)) : 0) + 2);

        // Reserves room for both passes up front. With the defaults, 3800 / 158.33 = 24, plus 2
        // gives 26: about 12 loop blocks per pass and the two final blocks. A refusal throws
        // instead of returning null.
        if (!this_obj.Project.TryReserve(maxSecondsBetweenChecks))
        {
            throw new BlockLimitException();
        }

        // The rise pass uses defaultSunrise as its offset when relative and sunriseTime otherwise;
        // the set pass makes the same choice with the sunset values.
        if (relativeRise)
        {
            AddRelativeBlocks(true, this_obj, lights, wakeTimeMin, wakeSensitivity, sleepTimeMin, sleepSensitivity,
                              secondsPerIncrement, percentIncrememntPerSecond, defaultSunrise, nightMode, maxBrightness);
        }
        else
        {
            AddAbsoluteBlocks(true, this_obj, lights, wakeTimeMin, wakeSensitivity, sleepTimeMin, sleepSensitivity,
                              secondsPerIncrement, percentIncrememntPerSecond, sunriseTime, nightMode, maxBrightness);
        }

        if (relativeSet)
        {
            AddRelativeBlocks(false, this_obj, lights, wakeTimeMin, wakeSensitivity, sleepTimeMin, sleepSensitivity,
                              secondsPerIncrement, percentIncrememntPerSecond, defaultSunset, nightMode, maxBrightness);
        }
        else
        {
            AddAbsoluteBlocks(false, this_obj, lights, wakeTimeMin, wakeSensitivity, sleepTimeMin, sleepSensitivity,
                              secondsPerIncrement, percentIncrememntPerSecond, sunsetTime, nightMode, maxBrightness);
        }

        if (wakeUpAt11)
        {
            //Attempt to parse the user's time
            if (!DateTime.TryParse(wakeUpTime, out DateTime thatDateNight))
            {
                throw new Exception(@"11:00 PM time entered is incorrect. Valid formats are 5:00 PM or 17:00");
            }

            // The extra block is absolute, at the parsed clock time, with colour temperature
            // wakeTimeMin, intensity 1 and a fade of 30.
            AddBlock(this_obj, lights, false, ScheduleCodec.FormatMinuteHour(thatDateNight), wakeTimeMin, 1, 30);
        }

        return this_obj;
    }

    /// <summary>
    /// Emits one relative block per step of 5 × secondsPerIncrement across the range, moving the
    /// offset 5 minutes each time, then one final block pinned to the end value. With riseOrSet
    /// true it walks from wake to sleep in Sunrise mode; with false it walks from sleep to wake in
    /// Sunset mode.
    /// </summary>
    private static void AddRelativeBlocks(bool riseOrSet, Alias this_obj, IEnumerable<ControlItem> lights,
                                          int wakeTimeMin, int wakeSensitivity, int sleepTimeMin, int sleepSensitivity,
                                          double secondsPerIncrement, double percentIncrememntPerSecond, string addendOffset = null,
                                          bool nightMode = false, int maxBrightness = 2700)
    {
        int secondsBetweenChecks = 5;

        // A null offset falls back to a zero offset.
        string relativeOffsetString = addendOffset ?? "-0:00";

        if (!relativeOffsetString.IsTimeExpression())
        {
            throw new Exception(@"Cannot add lights to scene. Invalid relative time format");
        }

        string relativeOffset = relativeOffsetString;

        string[] offsetComponents = relativeOffset.Split(':');

        bool negativeOffset = offsetComponents[0].StartsWith(@"-");

        // Offset in minutes, with the sign taken from the hour part: "-0:30" gives (0*60 + 30) *
        // -1 = -30, and "+1:15" gives 75. Math.Abs keeps "-1:15" at -75 rather than -45.
        int relativeTime = (Math.Abs(int.Parse(offsetComponents[0]) * 60) + Math.Abs(int.Parse(offsetComponents[1]))) * (negativeOffset ? -1 : 1);

        double sensitivityPercent = riseOrSet == true ? wakeSensitivity : sleepSensitivity;

        // Both loops stop short of the end value, so the final AddBlock supplies it.
        if (riseOrSet == true)
        {
            //From wake to sleep
            for (double seconds = wakeTimeMin; seconds < sleepTimeMin; seconds += secondsBetweenChecks * secondsPerIncrement)
            {
                // The loop value is passed as colour temperature and the running intensity as
                // intensity, both rounded; every block fades over 300.
                AddBlock(this_obj, lights, true, ScheduleCodec.FormatOffset(relativeTime), Convert.ToInt32(seconds), Convert.ToInt32(sensitivityPercent), secondsBetweenChecks * 60,
                         riseOrSet ? BlockMode.Sunrise : BlockMode.Sunset, nightMode, maxBrightness);

                sensitivityPercent += secondsBetweenChecks * percentIncrememntPerSecond;

                // With "-0:30" and the defaults, offsets run -30, -25, … and the final block lands
                // near +30.
                relativeTime += secondsBetweenChecks;
            }
        }
        else
        {
            //From sleep to wake
            for (double seconds = sleepTimeMin; seconds > wakeTimeMin; seconds -= secondsBetweenChecks * secondsPerIncrement)
            {
                AddBlock(this_obj, lights, true, ScheduleCodec.FormatOffset(relativeTime), Convert.ToInt32(seconds), Convert.ToInt32(sensitivityPercent), secondsBetweenChecks * 60,
                         riseOrSet ? BlockMode.Sunrise : BlockMode.Sunset, nightMode, maxBrightness);

                // Going down, intensity falls from sleepSensitivity toward wakeSensitivity while
                // the offset still grows by 5 minutes per block.
                sensitivityPercent -= secondsBetweenChecks * percentIncrememntPerSecond;

                relativeTime += secondsBetweenChecks;
            }
        }

        //Last step
        AddBlock(this_obj, lights, true, ScheduleCodec.FormatOffset(relativeTime), riseOrSet ? sleepTimeMin : wakeTimeMin, riseOrSet ? sleepSensitivity : wakeSensitivity, secondsBetweenChecks * 60,
                 riseOrSet ? BlockMode.Sunrise : BlockMode.Sunset, nightMode, maxBrightness);
    }

    /// <summary>
    /// Steps the same way as AddRelativeBlocks, but places each block at a clock time that starts
    /// at startTime and advances 5 minutes. Each loop block first reserves one more unit from the
    /// project. BlockMode is passed as Sunrise in both directions, and AddBlock does not store a
    /// mode for absolute entries.
    /// </summary>
    private static void AddAbsoluteBlocks(bool riseOrSet, Alias this_obj, IEnumerable<ControlItem> lights,
                                          int wakeTimeMin, int wakeSensitivity, int sleepTimeMin, int sleepSensitivity,
                                          double secondsPerIncrement, double percentIncrememntPerSecond, string startTime,
                                          bool nightMode = false, int maxBrightness = 2700)
    {
        int secondsBetweenChecks = 5;

        // DateTime.TryParse accepts both "5:00 AM" and "17:00"; "5:00 AM" yields blocks at 5:00,
        // 5:05, 5:10 and so on.
        if (!DateTime.TryParse(startTime, out DateTime blockTime))
        {
            throw new Exception(@"11:00 PM time entered is incorrect. Valid formats are 5:00 PM or 17:00");
        }

        double sensitivityPercent = riseOrSet == true ? wakeSensitivity : sleepSensitivity;

        if (riseOrSet == true)
        {
            //From wake to sleep
            for (double seconds = wakeTimeMin; seconds < sleepTimeMin; seconds += secondsBetweenChecks * secondsPerIncrement)
            {
                // A refused reservation stops the pass with BlockLimitException, leaving the
                // blocks already added in place.
                if (!this_obj.Project.TryReserve(1))
                {
                    throw new BlockLimitException();
                }

                AddBlock(this_obj, lights, false, ScheduleCodec.FormatMinuteHour(blockTime), Convert.ToInt32(seconds), Convert.ToInt32(sensitivityPercent), secondsBetweenChecks * 60,
                         BlockMode.Sunrise, nightMode, maxBrightness);

                sensitivityPercent += secondsBetweenChecks * percentIncrememntPerSecond;

                blockTime = blockTime.AddMinutes(secondsBetweenChecks);
            }
        }
        else
        {
            //From sleep to wake
            for (double seconds = sleepTimeMin; seconds > wakeTimeMin; seconds -= secondsBetweenChecks * secondsPerIncrement)
            {
                if (!this_obj.Project.TryReserve(1))
                {
                    throw new BlockLimitException();
                }

                AddBlock(this_obj, lights, false, ScheduleCodec.FormatMinuteHour(blockTime), Convert.ToInt32(seconds), Convert.ToInt32(sensitivityPercent), secondsBetweenChecks * 60,
                         BlockMode.Sunrise, nightMode, maxBrightness);

                sensitivityPercent -= secondsBetweenChecks * percentIncrememntPerSecond;

                blockTime = blockTime.AddMinutes(secondsBetweenChecks);
            }
        }

        //Last step
        AddBlock(this_obj, lights, false, ScheduleCodec.FormatMinuteHour(blockTime), riseOrSet ? sleepTimeMin : wakeTimeMin, riseOrSet ? sleepSensitivity : wakeSensitivity, secondsBetweenChecks * 60,
                 BlockMode.Sunrise, nightMode, maxBrightness);
    }

    /// <summary>
    /// Builds one schedule step: a ChannelEntry owned by the alias, a new Schedule dependency with
    /// a fresh id, and one Block per ItemGroup in lights. Items that are not ItemGroup are skipped.
    /// The entry and all its blocks share the same dependency.
    /// </summary>
    private static void AddBlock(Alias this_obj, IEnumerable<ControlItem> lights, bool relative, string time,
                                 int colorTemperature, int intensity, int fadeSeconds, BlockMode mode = BlockMode.Sunrise,
                                 bool nightMode = false, int maxBrightness = 2700)
    {
        ChannelEntry entry = new ChannelEntry(this_obj.Project);
        entry.Owner = this_obj;

        // A relative entry carries mode and offset; an absolute one carries only the time string.
        if (relative)
        {
            entry.Condition = ConditionKind.Relative;
            entry.Mode = mode;
            entry.Offset = time;
        }
        else
        {
            entry.Condition = ConditionKind.Absolute;
            entry.Time = time;
        }

        Dependency track = new Dependency(this_obj.Project);
        track.Id = this_obj.Project.NextId();
        track.Type = Dependency.DependencyType.Schedule;

        // The name joins the alias name, a resource string and the colour temperature. It is then
        // made unique against the names of all project dependencies that do not compare equal to
        // track through the AccountInfo cast.
        string baseName = this_obj.Name + ResourceStrings.GetString(25639) + colorTemperature;
        IEnumerable<Dependency> otherTracks = this_obj.Project.Dependencies.Where(other => !((AccountInfo)other).Equals((AccountInfo)track));
        track.Name = NameHelper.MakeUnique(baseName, otherTracks.Select(other => other.Name), true);

        foreach (ItemGroup group in lights.OfType<ItemGroup>())
        {
            Block block = new Block(this_obj.Project);
            block.IsActive = true;

            // Chromaticity and colour both come from the same colour temperature, so every block
            // in one step gets the same colour.
            Point chromaticity = Oblania.Utils.ColorUtility.LuminanceConverter.KelvinToXy(colorTemperature);
            block.X = chromaticity.X;
            block.Y = chromaticity.Y;
            block.Intensity = intensity;
            block.Color = ColorHelper.FromKelvin(colorTemperature);
            block.FadeTime = fadeSeconds;

            // Every member name of the group becomes a target of the block.
            foreach (string member in group.Members)
            {
                block.AddTarget(member);
            }

            block.HasLevel = true;

            // Night mode compares colour temperature against maxBrightness. With the default 2700,
            // a 4200 block gets level 0 and Blocked access, while a 2300 block keeps a level equal
            // to its intensity.
            if (nightMode && colorTemperature > maxBrightness)
            {
                block.Level = 0u;
                block.Settings.Level = 0u;
                block.Settings.Access = AccessKind.Blocked;
            }
            else
            {
                block.Level = (uint)intensity;
                block.Settings.Level = (uint)intensity;
                block.Settings.Access = AccessKind.Default;
            }

            block.Settings.FadeTime = (uint)fadeSeconds;
            block.Dependency = track;
        }

        // The entry is linked to the same track as its blocks once all blocks are built.
        entry.Dependency = track;
    }

    /// <summary>
    /// Accepts only a "sign hours:minutes" form: a colon, a leading + or -, and nothing but digits
    /// in the first two parts. "-0:30" passes, while "0:30" (no sign) and "-0:3a" fail.
    /// </summary>
    private static bool IsTimeExpression(this string timeStringMathExp)
    {
        //First test if the string contains : (thus, it's a math expression)...
        if (!timeStringMathExp.Contains(':'))
            return false; //Is not a math expression

        string[] timeComponents = timeStringMathExp.Split(':');

        //Next test if the first component carries a sign...
        if (timeComponents[0].StartsWith("-") || timeComponents[0].StartsWith("+"))
            timeComponents[0] = timeComponents[0].Substring(1);
        else
            return false; //Is not a math expression

        // Deleting every digit and requiring an empty remainder tests that each part is digits
        // only.
        var reg = new System.Text.RegularExpressions.Regex(@"[0-9]");
        string replaced = reg.Replace(timeComponents[0], "");
        if (replaced.Length != 0)
            return false; //Is not a math expression
        replaced = reg.Replace(timeComponents[1], "");
        if (replaced.Length != 0)
            return false; //Is not a math expression

        //All tests passed, this is a math expression
        return true;
    }

    /// <summary>
    /// Uses DateTime.TryParse with the current culture, the same parse that AddAbsoluteBlocks and
    /// the extra block apply later.
    /// </summary>
    private static bool IsValidTime(this string text)
    {
        return DateTime.TryParse(text, out _);
    }
}
