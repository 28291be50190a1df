using System.Linq;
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
    /// <summary>
    /// Emergency mode is set on an N3 (satellite) analog port: the location holds a provisioned satellite, and each
    /// provisioned satellite runs the location's required satellite firmware and its lamps the linear firmware (else
    /// the option asks for a firmware update).
    /// </summary>
    public static bool IsN3OrPlusLocation(Location location)
    {
        var satellites = location.Satellites.Where(s => s.IsProvisioned).ToList();
        return satellites.Any() && satellites.All(s => s.SatelliteRequiredFirmwareAndLinearFirmware());
    }

    /// <summary>
    /// The location's provisioned hubs take the broadcast ack setting (008's feature version for it, the one
    /// LocationBroadcastAckEnabled checks); a location without a provisioned hub has none to take it.
    /// </summary>
    public static bool DoesHubSupportBroadcastAckSetting(Location location)
    {
        var hubs = location.ProvisionedHubs.ToList();
        return hubs.Any() && hubs.All(h => h.SatelliteCloudEmberAndControllerAtLeast1_7E());
    }
    /// <summary>
    /// Every provisioned hub runs the location's required hub firmware (remote access asks for a hub firmware update
    /// otherwise).
    /// </summary>
    public static bool IsFirmwareUpToDate(Location location)
    {
        return location.ProvisionedHubs.All(CanConfigureHubOAuth);
    }
    /// <summary>
    /// The installation's devices take satellite control (008's satellite feature version), so its satellites'
    /// content can be controlled.
    /// </summary>
    public static bool SupportsSatelliteControl(Location location)
    {
        return location.LocationAllDevicesSupportSatelliteFeature();
    }

    /// <summary>
    /// A channel change can be offered: every provisioned device runs its installation's required firmware (else the
    /// screen offers the firmware upgrade instead).
    /// </summary>
    public static bool SupportsChannelChange(Location location)
    {
        return IsFirmwareCurrent(location);
    }

    /// <summary>The replacement runs older firmware than the device it replaced (their Ember versions).</summary>
    public static bool WasOlderReplacementPerformed(Device replacement, Device replaced)
    {
        return replacement.GetEmberVersion() < replaced.GetEmberVersion();
    }

    /// <summary>
    /// After a replacement with older firmware, the broadcast ack option stays checked only while every provisioned
    /// device still takes it (008's LocationBroadcastAckEnabled).
    /// </summary>
    public static bool ReplacementFirmwareMenuOptionShouldBeChecked(Location location)
    {
        return location.LocationBroadcastAckEnabled();
    }

    /// <summary>
    /// The location's settings brought in line with its devices on activation: the required firmware versions raised
    /// once every provisioned device supports them (008's LocationUpdateRequiredFirmwareVersions, as a new location
    /// gets them).
    /// </summary>
    public static bool ValidateSettings(Location location)
    {
        return location.LocationUpdateRequiredFirmwareVersions();
    }

    /// <summary>A changed location lets go of the devices discovered but not provisioned (Location.FlushDiscoveredDevices).</summary>
    public static void ReleaseDevices(Location location)
    {
        location.FlushDiscoveredDevices();
    }

    /// <summary>The installation reaches its devices through hubs, the bridges its connect step checks.</summary>
    public static bool RequiresSecureBridge(Location location)
    {
        return location.IsMultipanCapable && location.ProvisionedHubs.Any();
    }
}
