namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    using Oblania.Controller.Controller;
    using Oblania.Data.Entities;

    /// <summary>
    /// What an analog IO profile does, as the analog IO wizard and its fixtures read it.
    /// </summary>
    public static class AnalogProfileRules
    {
        /// <summary>
        /// An input whose triggers recall scenes: the fixture sets up a trigger selector for each of its scenes
        /// ("Please configure the scenes for each analog input trigger"), the profiles that name their scenes
        /// (occupancy, vacancy, 1:1 and the linked port modes); its brightness override forces the master intensity to
        /// 100% when it plays a scene.
        /// </summary>
        public static bool ProfileChangeMasterBrightness(eIoDirection direction, AnalogProfile profile)
        {
            if (direction != eIoDirection.Input)
            {
                return false;
            }

            switch (profile)
            {
                case AnalogProfile.OccupancyMode:
                case AnalogProfile.VacancyMode:
                case AnalogProfile.OneToOne:
                case AnalogProfile.TwoPortLinked:
                case AnalogProfile.ThreePortLinked:
                case AnalogProfile.FourPortLinked:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The brightness override applies ("The selected profile does not change brightness" otherwise): an input
        /// that plays scenes, or one that carries an intensity (its groups' brightness set to the profile's value).
        /// </summary>
        public static bool ProfileSupportsBrightnessOverride(eIoDirection direction, AnalogProfile profile)
        {
            return ProfileChangeMasterBrightness(direction, profile) || direction == eIoDirection.Input && CarriesIntensity(profile);
        }

        /// <summary>
        /// The groups of the profile get low and high trims (the full range, 0 to 100, stored otherwise): a level
        /// profile scaling the input onto intensity, where the installation runs analog scaling (as 008's
        /// IsLocationLevelProfile reads it: LocationSupportsAICached).
        /// </summary>
        public static bool SupportsTrim(Location location, AnalogProfile profile)
        {
            switch (profile)
            {
                case AnalogProfile.Intensity:
                case AnalogProfile.MasterI:
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                    return LocationRules.SupportsAnalogIo(location);
                default:
                    return false;
            }
        }

        /// <summary>The fixture's configuration stores its groups' trims: SupportsTrim.</summary>
        public static bool ProfileUsesTrim(Location location, AnalogProfile profile)
        {
            return SupportsTrim(location, profile);
        }

        /// <summary>The colour trims show for a profile that carries colour (RGB, RGBW, CCT and their intensity forms).</summary>
        public static bool SupportsColorTrim(AnalogProfile profile)
        {
            switch (profile)
            {
                case AnalogProfile.RGB:
                case AnalogProfile.RGBI:
                case AnalogProfile.RGBW:
                case AnalogProfile.Cct:
                case AnalogProfile.Ccti:
                case AnalogProfile.CctDuvI:
                    return true;
                default:
                    return false;
            }
        }

        private static bool CarriesIntensity(AnalogProfile profile)
        {
            switch (profile)
            {
                case AnalogProfile.Intensity:
                case AnalogProfile.MasterI:
                case AnalogProfile.RGBI:
                case AnalogProfile.Ccti:
                case AnalogProfile.CctDuvI:
                case AnalogProfile.LevitonDimmingPhotocell:
                case AnalogProfile.LevitonDimmingPhotocellMasterIntensity:
                    return true;
                default:
                    return false;
            }
        }
    }
}
