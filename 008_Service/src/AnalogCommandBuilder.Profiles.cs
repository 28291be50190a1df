using Oblania.Data.Entities;

using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

/// <summary>
/// The analog profile classes the reports read.
/// </summary>
public static partial class AnalogCommandBuilder
{
    /// <summary>
    /// Output configs are never targetable. Among inputs, the level-style profiles listed here are
    /// excluded, and every other profile counts as targetable.
    /// </summary>
    public static bool IsTargetableProfile(eIoDirection ioDir, AnalogProfile profile)
    {
        if (ioDir == eIoDirection.Output) return false;
        switch (profile)
        {
            case AnalogProfile.LevitonDimmingPhotocell:
            case AnalogProfile.DimmingPhotocell:
            case AnalogProfile.AreaController:
            case AnalogProfile.DaylightHarvest:
            case AnalogProfile.DaylightHarvestNoSchedule:
            case AnalogProfile.ExternalOLCTTrigger:
            case AnalogProfile.ThreeEightyToTwelveVolt:
            case AnalogProfile.MasterBrightnessControlCAM:
            case AnalogProfile.AnalogPowerStatus:
            case AnalogProfile.EmergencyModeMonitor:
            case AnalogProfile.EmergencyLightCAMFloorPlan:
            case AnalogProfile.MasterBrightnessControl:
                return false;
            default:
                return true;
        }
    }

    public static bool IsDimmingProfile(eIoDirection ioDir, AnalogProfile profile)
    {
        if (ioDir == eIoDirection.Output) return false;
        switch (profile)
        {
            case AnalogProfile.LevitonDimmingPhotocell:
            case AnalogProfile.DimmingPhotocell:
            case AnalogProfile.AreaController:
            case AnalogProfile.DaylightHarvest:
            case AnalogProfile.DaylightHarvestNoSchedule:
            case AnalogProfile.ExternalOLCTTrigger:
                return true;
            default:
                return false;
        }
    }
}
