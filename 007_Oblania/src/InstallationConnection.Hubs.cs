using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;

/// <summary>
/// The detail screen's channel change commit and the device settings' hub IP option on the open hubs: the staged
/// devices moved by the hub's network, the hub joined to the pending network (008's ApplyCloudJoin), its addressing
/// sent to it (008's ICloudManager.ActivateCloud, SatelliteCloudPublisher's SetNetworkInterfaceParameters).
/// </summary>
public partial class InstallationConnection : IHubChannelChange, IHubIpSettings
{
    public GenericHandler MoveStagedDevices(Device hub, DeviceLookupOption option)
    {
        return registry.FindForDevice(hub, (ReadMode)option).MoveStagedDevices();
    }

    public Task FixN1(Location location, int index, bool force)
    {
        return ConnectAsync(location, index, force);
    }

    public IHubChannelChange SatelliteClouds { get { return this; } }

    public Task FixSatelliteCloud(SatelliteCloud hub, Network network, bool reconnect)
    {
        return provisioner.ApplyCloudJoin(hub, network, reconnect);
    }

    public IHubIpSettings Hubs { get { return this; } }

    public Task ApplyIpSettingsAsync(SatelliteCloud hub, bool applyImmediately)
    {
        return hubSettings.ActivateCloud(hub, applyImmediately);
    }
}
