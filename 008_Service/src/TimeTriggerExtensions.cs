/*
 * Generates a day's white-temperature schedule for a time trigger entry. ConfigureTimeTriggers
 * validates the inputs, derives a kelvin step and a brightness step, and checks scene capacity. It
 * then builds a morning ramp and an evening ramp, each either astronomical or at a manual clock
 * time. Both ramp builders walk the temperature in five-minute steps and call AddTimeTrigger once
 * per step, plus once more at the ramp's exact end values. AddTimeTrigger creates one trigger and
 * one scene per call, and builds a scene state for each Group target.
 */
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.Utils.ColorUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public static class TimeTriggerExtensions
{
    public static TimeTriggerEntry ConfigureTimeTriggers(this TimeTriggerEntry timeTriggerEntry, IEnumerable<ContentTarget> targets,
        int sunsetWhiteTemp = 2300,
        int sunsetBrightness = 80,
        int middayWhiteTemp = 4200,
        int middayBrightness = 100,
        bool dayUsesAstrological = false,
        bool nightUsesAstrological = false,
        string dayTime = "5:00 AM",
        string nightTime = "5:00 PM",
        string dayAstOffset = "-0:30",
        string nightAstOffset = "-0:30",
        bool addEnd = false,
        int endCutoffSeconds = 2700,
        bool addStartWhiteScene = false,
        string startWhiteTime = "11:00 PM")
    {
        // Bad temperature, brightness or time input returns null instead of throwing. The ramp
        // loops count from the sunset values up to the midday values, so the midday values must
        // not be the lower ones.
        if (sunsetWhiteTemp > middayWhiteTemp)
            return null;

        if (sunsetBrightness > middayBrightness)
            return null;

        // Only manual times are checked here. Astronomical offsets are checked later, in
        // AddAstronomicalSceneTriggers, which throws on a bad offset.
        if (!dayUsesAstrological)
            if (dayTime == null || !dayTime.IsTime())
                return null;

        if (!nightUsesAstrological)
            if (nightTime == null || !nightTime.IsTime())
                return null;

        var startHiNutInMin = 60; //Always start at least at Hi Nut
        var whiteTempHiLowRange = middayWhiteTemp - sunsetWhiteTemp;
        // This is kelvin per minute of ramp: the temperature range divided by 60, capped at 40.
        // With the defaults, 1900 / 60 ≈ 31.67. Any range above 2400 hits the cap. The value is
        // zero when both temperatures are equal.
        var sunnyTimeDurationInMinutesHiLow = Math.Min((double)whiteTempHiLowRange / startHiNutInMin, 40d);

        /// Find closest evenly divisable WhiteTempHiLowRange
        startHiNutInMin = sunnyTimeDurationInMinutesHiLow == 0 ? 0 : Convert.ToInt32(whiteTempHiLowRange / sunnyTimeDurationInMinutesHiLow);

        // The brightness range is spread over the ramp length just derived. With the defaults,
        // (100 - 80) / 60 ≈ 0.333 per minute, or about 1.67 per five-minute step. With a 3000 K
        // range the cap gives 3000 / 40 = 75 minutes instead.
        var whiteHiLowRange = startHiNutInMin == 0 ? 0 : ((middayBrightness - sunsetBrightness) / (double)startHiNutInMin);

        /// If a scene is set to run once ever 5 mintues and the HiNutDuration is set to 60 minutes then each scene should last 300 seconds.
        /// 60 minutes / 5 minutes = 12 scens

        var numberOfScenesPerDay = sunnyTimeDurationInMinutesHiLow == 0 ? 2 : Convert.ToInt32(2 * (middayWhiteTemp - sunsetWhiteTemp) / (5 * sunnyTimeDurationInMinutesHiLow) + 2);
        // The estimate is two scenes per five-minute step, counting both ramps, plus two. With the
        // defaults, 3800 / (5 × 31.67) + 2 = 26. The whole request throws if the location cannot
        // take that many.
        if (!timeTriggerEntry.Location.CanAddNewScene(numberOfScenesPerDay))
        {
            throw new ProvisioningException();
        }

        if (dayUsesAstrological)
        {
            /// Create sunrise sweep
            AddAstronomicalSceneTriggers(true, timeTriggerEntry, targets, sunsetWhiteTemp, sunsetBrightness, middayWhiteTemp,
                middayBrightness, sunnyTimeDurationInMinutesHiLow, whiteHiLowRange, dayAstOffset, addEnd, endCutoffSeconds: endCutoffSeconds);
        }
        else
        {
            /// Create sunrise sweep
            AddTimeTriggers(true, timeTriggerEntry, targets, sunsetWhiteTemp, sunsetBrightness, middayWhiteTemp, middayBrightness,
                sunnyTimeDurationInMinutesHiLow, whiteHiLowRange, dayTime, addEnd, endCutoffSeconds: endCutoffSeconds);
        }
        // The evening ramp gets the same argument order as the morning one. The ramp builders walk
        // downward from the midday values when isSunrise is false.
        if (nightUsesAstrological)
        {
            //Create sunset sweep
            AddAstronomicalSceneTriggers(false, timeTriggerEntry, targets, sunsetWhiteTemp, sunsetBrightness, middayWhiteTemp,
                middayBrightness, sunnyTimeDurationInMinutesHiLow, whiteHiLowRange, nightAstOffset, addEnd, endCutoffSeconds: endCutoffSeconds);
        }
        else
        {
            //Create sunset sweep
            AddTimeTriggers(false, timeTriggerEntry, targets, sunsetWhiteTemp, sunsetBrightness, middayWhiteTemp, middayBrightness,
                sunnyTimeDurationInMinutesHiLow, whiteHiLowRange, nightTime, addEnd, endCutoffSeconds: endCutoffSeconds);
        }

        if (addStartWhiteScene)
        {
            // This value is parsed only when addStartWhiteScene is set. A bad value throws here
            // instead of returning null like the checks above.
            var isTimeParsable = DateTime.TryParse(startWhiteTime, out DateTime resultTime);
            if (!isTimeParsable)
                throw new Exception("StartingTime not formatted correctly.");
            // This adds a single manual scene at the sunset temperature, with brightness 1 and a
            // 30-second fade. It is not counted in the capacity check above.
            AddTimeTrigger(timeTriggerEntry, targets, false, TimeTriggerHelper.AsManualTimeString(resultTime), sunsetWhiteTemp, 1, 30);
        }

        return timeTriggerEntry;
    }

    /// <summary>
    /// Adds Astronomical Scenes
    /// </summary>
    private static void AddAstronomicalSceneTriggers(bool isSunrise, TimeTriggerEntry timeTriggerEntry, IEnumerable<ContentTarget> targets, int startWhiteTemp, int startBrightness,
        int endWhiteTemp, int endBrightness, double intervalInMinutes, double intervalSpeed, string minutesOffset = null, bool addEnd = false, int endCutoffSeconds = 2700)
    {
        var makeScenesEveryXMinutes = 5;
        // A null offset falls back to the same default that ConfigureTimeTriggers uses.
        var offset = minutesOffset ?? "-0:30";

        /// Offset is used in Astronomical TimeTriggers only.  Manual trigers do not offset
        if (!IsValidAstronomicalOffset(offset))
            throw new Exception("Invalid Astronomical offset");

        // The offset "-0:30" splits into "-0" and "30". The sign is read from the text because
        // int.Parse("-0") is 0. That gives 0 × 60 + 30 = 30, which is negated to -30 below. The
        // offset "+1:15" gives 75.
        var tmpSplit = offset.Split(':');
        var isNegative = tmpSplit[0].StartsWith("-");
        var parsedMinutes = (Math.Abs(int.Parse(tmpSplit[0])) * 60) + Math.Abs(int.Parse(tmpSplit[1]));

        if (isNegative)
            parsedMinutes *= -1;
        var tmpBrightness = isSunrise ? (double)startBrightness : (double)endBrightness;

        if (isSunrise)
        {
            // Each scene raises the temperature by 5 × intervalInMinutes and moves the offset 5
            // minutes later. With the defaults this gives 2300, 2458, … up to just under 4200:
            // twelve scenes, with offsets from -30 to +25. If the two temperatures are equal, the
            // loop is skipped.
            for (double tempTime = startWhiteTemp; tempTime < endWhiteTemp; tempTime += makeScenesEveryXMinutes * intervalInMinutes)
            {
                /// Add New Scene
                AddTimeTrigger(timeTriggerEntry, targets, true, TimeTriggerHelper.AsMinuteString(parsedMinutes), Convert.ToInt32(tempTime), Convert.ToInt32(tmpBrightness), (int)(makeScenesEveryXMinutes * 60),
                     isSunrise ? AstronomicalSettingType.Sunrise : AstronomicalSettingType.Sunset, addEnd, endCutoffSeconds: endCutoffSeconds);

                /// Used to track the brightness
                tmpBrightness += makeScenesEveryXMinutes * intervalSpeed;
                parsedMinutes += makeScenesEveryXMinutes;
            }
        }
        else
        {
            // This walks down from the midday temperature and brightness. The offset still
            // increases, so each cooler scene fires later relative to sunset.
            for (double tempTime = endWhiteTemp; tempTime > startWhiteTemp; tempTime -= makeScenesEveryXMinutes * intervalInMinutes)
            {
                /// Add New Scene
                AddTimeTrigger(timeTriggerEntry, targets, true, TimeTriggerHelper.AsMinuteString(parsedMinutes), Convert.ToInt32(tempTime), Convert.ToInt32(tmpBrightness), (int)(makeScenesEveryXMinutes * 60),
                    isSunrise ? AstronomicalSettingType.Sunrise : AstronomicalSettingType.Sunset, addEnd, endCutoffSeconds: endCutoffSeconds);

                /// Used to track the brightness
                tmpBrightness -= makeScenesEveryXMinutes * intervalSpeed;
                parsedMinutes += makeScenesEveryXMinutes;
            }
        }


        // The loop stops before it reaches the end temperature, and its Convert.ToInt32 calls
        // round each value. This last scene sets the exact end values, at the offset after the
        // final step.
        AddTimeTrigger(timeTriggerEntry, targets, true, TimeTriggerHelper.AsMinuteString(parsedMinutes), isSunrise ? endWhiteTemp : startWhiteTemp,
            isSunrise ? endBrightness : startBrightness, (int)(makeScenesEveryXMinutes * 60),
                    isSunrise ? AstronomicalSettingType.Sunrise : AstronomicalSettingType.Sunset, addEnd, endCutoffSeconds: endCutoffSeconds);
    }

    /// <summary>
    /// Adds Scenes at manual times
    /// </summary>
    private static void AddTimeTriggers(bool isSunrise, TimeTriggerEntry timeTriggerEntry, IEnumerable<ContentTarget> targets,
       int startWhiteTemp, int startBrightness, int endWhiteTemp, int endBrightness, double intervalInMinutes, double intervalSpeed,
       string startingTime, bool endAtEndingTemp = false, int endCutoffSeconds = 2700)
    {
        var makeScenesEveryXMinutes = 5;
        var isTimeParsable = DateTime.TryParse(startingTime, out DateTime resultTime);
        if (!isTimeParsable)
            throw new Exception("StartingTime not formatted correctly.");

        var tmpBrightness = isSunrise ? (double)startBrightness : (double)endBrightness;

        if (isSunrise)
        {
            for (double tempTime = startWhiteTemp; tempTime < endWhiteTemp; tempTime += makeScenesEveryXMinutes * intervalInMinutes)
            {
                /// Add New Scene
                if (!timeTriggerEntry.Location.CanAddNewScene(1))
                {
                    // Here capacity is checked once per scene, on top of the up-front estimate. So
                    // the exception can happen partway through a ramp.
                    throw new ProvisioningException();
                }
                AddTimeTrigger(timeTriggerEntry, targets, false, TimeTriggerHelper.AsManualTimeString(resultTime), Convert.ToInt32(tempTime), Convert.ToInt32(tmpBrightness), (int)(makeScenesEveryXMinutes * 60),
                    shouldSetCCO: endAtEndingTemp, endCutoffSeconds: endCutoffSeconds);

                /// Used to track the brightness
                tmpBrightness += makeScenesEveryXMinutes * intervalSpeed;
                // Manual scenes are spaced five minutes apart by moving the parsed clock time
                // forward. With the default 5:00 AM start, the twelve ramp scenes run from 5:00 to
                // 5:55, and the final scene is at 6:00.
                resultTime = resultTime.AddMinutes(makeScenesEveryXMinutes);
            }
        }
        else
        {
            for (double tempTime = endWhiteTemp; tempTime > startWhiteTemp; tempTime -= makeScenesEveryXMinutes * intervalInMinutes)
            {
                /// Add New Scene
                if (!timeTriggerEntry.Location.CanAddNewScene(1))
                {
                    throw new ProvisioningException();
                }
                AddTimeTrigger(timeTriggerEntry, targets, false, TimeTriggerHelper.AsManualTimeString(resultTime), Convert.ToInt32(tempTime), Convert.ToInt32(tmpBrightness), (int)(makeScenesEveryXMinutes * 60),
                    shouldSetCCO: endAtEndingTemp, endCutoffSeconds: endCutoffSeconds);

                /// Used to track the brightness
                tmpBrightness -= makeScenesEveryXMinutes * intervalSpeed;
                resultTime = resultTime.AddMinutes(makeScenesEveryXMinutes);
            }
        }

        /// Fills in the final trigger for the alloted period of time
        AddTimeTrigger(timeTriggerEntry, targets, false, TimeTriggerHelper.AsManualTimeString(resultTime), isSunrise ? endWhiteTemp : startWhiteTemp,
            isSunrise ? endBrightness : startBrightness, (int)(makeScenesEveryXMinutes * 60),
                    shouldSetCCO: endAtEndingTemp, endCutoffSeconds: endCutoffSeconds);
    }

    private static void AddTimeTrigger(TimeTriggerEntry timeTriggerEntry, IEnumerable<ContentTarget> targets,
        bool usesAstronomical, string time, int whiteKelvinTemp, int brightness, int fadeRateSeconds,
        AstronomicalSettingType astrologicalTime = AstronomicalSettingType.Sunrise, bool shouldSetCCO = false, int endCutoffSeconds = 2700)
    {
        var trigger = new TimeTrigger(timeTriggerEntry.Location) { TimeTriggerEntry = timeTriggerEntry };
        // The same time string is stored as the offset for an astronomical trigger, or as the
        // clock time for a manual one.
        if (usesAstronomical)
        {
            trigger.TimeTriggerType = TimeTriggerType.Astronomical;
            trigger.AstronomicalSetting = astrologicalTime;
            trigger.AstronomicalOffset = time;
        }
        else
        {
            trigger.TimeTriggerType = TimeTriggerType.Manual;
            trigger.ManualTime = time;
        }

        var scene = new Scene(timeTriggerEntry.Location)
        {
            LogicalIdentifier = timeTriggerEntry.Location.GetNextSceneId(),
            SceneType = Scene.SceneTypes.System
        };
        // The name joins the entry name and the kelvin value. It is checked against the names of
        // every other scene at the location, because many steps can round to the same temperature.
        scene.Name = StringHelpers.CreateAllowedNameFromTemplate(timeTriggerEntry.Name + "_" + whiteKelvinTemp,
            timeTriggerEntry.Location.Scenes.Where(x => !x.Equals(scene)).Select(x => x.Name), true);

        // Only Group targets get a scene state, because OfType skips every other ContentTarget
        // kind. An empty target list yields a scene with no states.
        foreach (var group in targets.OfType<Oblania.Data.Entities.Group>())
        {
            var targetState = new SceneState(timeTriggerEntry.Location);
            targetState.IsOn = true;
            // The same kelvin value is stored both as xy chromaticity and as a white-spectrum
            // percentage.
            var pointY = LuminanceConverter.KelvinToXy(whiteKelvinTemp);
            targetState.ChromaticityX = pointY.X;
            targetState.ChromaticityY = pointY.Y;
            targetState.Intensity = brightness;
            targetState.WhiteSpectrum = WhiteSpectrumHelper.ConvertKelvinToPercent(whiteKelvinTemp);
            targetState.FadeRate = (float)(fadeRateSeconds);

            /// If a scene is scheduled to run on a system group, the system group here is explicitly associated with the group.
            /// On startup the lights belonging to that group will be iterated over and changed to match that group.  
            foreach (var descriptor in group.Descriptors)
            {
                targetState.AddDescriptor(descriptor);
            }

            targetState.IsEnabled = true;

            /// This is associated with the device shouldSetColdWhiteCloseContactOnRed
            if (shouldSetCCO && whiteKelvinTemp > endCutoffSeconds)
            {
                targetState.DimmerOutputValue = 0; //Links w/ SetCCOnRed on Dimmer
                targetState.AnalogOutputValue.OutputVoltagePercent = 0;
                targetState.AnalogOutputValue.ContactClosureState = ContactClosureStates.Closed;
            }
            else
            {
                // Otherwise the dimmer output and the analog voltage both follow the brightness
                // value directly, and the contact closure stays open.
                targetState.DimmerOutputValue = (uint)brightness;
                targetState.AnalogOutputValue.OutputVoltagePercent = (uint)brightness;
                targetState.AnalogOutputValue.ContactClosureState = ContactClosureStates.Open;
            }
            // The fade time is set in both branches. The ramps always pass 300 seconds.
            targetState.AnalogOutputValue.FadeTimeSeconds = (uint)fadeRateSeconds;
            // One Scene instance is shared by every group's state and by the trigger set below.
            targetState.Scene = scene;
        }

        trigger.Scene = scene;
    }

    /// <summary>
    /// This accepts offsets such as "-0:30" or "+1:15". The offset needs a colon and a leading
    /// sign, and the first two parts may hold only digits once the sign is removed. Any part after
    /// a second colon is not examined.
    /// </summary>
    private static bool IsValidAstronomicalOffset(string offset)
    {
        if (!offset.Contains(':'))
            return false;

        var splitStr = offset.Split(':');
        if (splitStr[0].StartsWith("-") || splitStr[0].StartsWith("+"))
            splitStr[0] = splitStr[0].Substring(1);
        else
            return false;

        // The regex removes every non-digit, so a part is all digits exactly when removing them
        // leaves it unchanged.
        Regex regex = new Regex("[^\\d]");
        var tempString = regex.Replace(splitStr[0], "");
        if (!tempString.Equals(splitStr[0]))
            return false;

        tempString = regex.Replace(splitStr[1], "");
        if (!tempString.Equals(splitStr[1]))
            return false;

        return true;
    }

    private static bool IsTime(this string s)
    {
        // This is used only to validate the manual day and night times. DateTime.TryParse follows
        // the current culture's formats.
        return DateTime.TryParse(s, out DateTime result);
    }
}
