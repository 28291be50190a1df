/// <summary>
/// State flags of a single device.
/// </summary>
public class DeviceStates
{
    /// <summary>
    /// All flags default to false, the same answer the registry gives for unknown devices.
    /// </summary>
    public bool IsActive { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsLocked { get; set; }

    public bool IsFaulted { get; set; }

    public bool IsOverridden { get; set; }

    public bool IsReady { get; set; }
}
