using Oblania.Data.Entities;

/// <summary>
/// The device settings options' rules.
/// </summary>
public static partial class LocationRules
{
    /// <summary>
    /// The location's devices take the broadcast ack setting: 008's LocationBroadcastAckEnabled stores NotSupported
    /// while a provisioned device's firmware lacks the feature.
    /// </summary>
    public static bool CanConfigureBroadcastAck(Location location)
    {
        return location.BroadcastAckEnabled != BroadcastAckSetting.NotSupported;
    }

    /// <summary>
    /// The hub runs the location's required hub firmware (API authentication asks for a firmware update otherwise).
    /// </summary>
    public static bool CanConfigureHubOAuth(SatelliteCloud hub)
    {
        return hub.SatelliteCloudEmberAndControllerAtHubFirmware();
    }

    /// <summary>
    /// Every provisioned device runs the location's required firmware (the restore state option asks to "update all
    /// firmware" otherwise): 008's LocationAllDevicesSupportRequiredFirmware.
    /// </summary>
    public static bool IsAllUpdatedForPersonality(Location location)
    {
        return location.LocationAllDevicesSupportRequiredFirmware();
    }

    /// <summary>
    /// The lamp takes the line voltage (triac) setting: a lamp without it reports TriacType.NotSupported.
    /// </summary>
    public static bool IsLampTechToolPropertySupported(Lamp lamp)
    {
        return lamp.TriacSetting != TriacType.NotSupported;
    }
}
