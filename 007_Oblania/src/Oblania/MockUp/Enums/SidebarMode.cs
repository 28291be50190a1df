namespace Oblania.MockUp.Enums
{
    /// <summary>
    /// The device settings sidebar's modes (DeviceSettingsViewModel, SidebarModeMessage); the names are shown
    /// in the mode list and parsed back with Enum.Parse.
    /// </summary>
    public enum SidebarMode
    {
        Lamps,
        Keypads,
        Satellites,
        Hubs,
        Global,
        Interfaces,
        TimeTriggers
    }
}
