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
}
