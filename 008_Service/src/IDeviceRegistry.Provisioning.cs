using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The hub registry's members for provisioning (NetworkProvisioner): each runs
/// the registry's member of that job.
/// </summary>
public static class DeviceRegistryProvisioning
{
    public static DeviceController GetController(this IDeviceRegistry registry, Network network, ReadMode mode)
    {
        return registry.FindForNetwork(network, mode);
    }

    public static DeviceController GetController(this IDeviceRegistry registry, Device device, ReadMode mode)
    {
        return registry.FindForDevice(device, mode);
    }

    public static DeviceController GetControllerForNetwork(this IDeviceRegistry registry, Network network, ReadMode mode)
    {
        return registry.FindForNetwork(network, mode);
    }

    /// <summary>The network's hub connected (its controllers checked).</summary>
    public static Task EnsureRunning(this IDeviceRegistry registry, Network network, bool throwOnFailure)
    {
        return registry.SetPowerAsync(network, throwOnFailure);
    }

    /// <summary>The network looked up again on its hub (its controllers checked).</summary>
    public static Task FindNetwork(this IDeviceRegistry registry, Network network, bool throwOnFailure)
    {
        return registry.SetPowerAsync(network, throwOnFailure);
    }

    /// <summary>The device's hub connected (its controllers checked).</summary>
    public static Task PrepareDeviceAsync(this IDeviceRegistry registry, Device device, bool throwOnFailure, bool checkLocal)
    {
        return registry.SetPowerAsync(device, throwOnFailure, checkLocal);
    }

    public static Task ConnectAsync(this IDeviceRegistry registry, Device device, bool throwOnFailure, bool checkLocal)
    {
        return registry.SetPowerAsync(device, throwOnFailure, checkLocal);
    }

    /// <summary>
    /// The device's hub connected again: without remote access, over its local link too.
    /// </summary>
    public static Task RefreshDeviceAsync(this IDeviceRegistry registry, Device device, bool isRemoteAccessEnabled)
    {
        return registry.SetPowerAsync(device, true, !isRemoteAccessEnabled);
    }

    /// <summary>Whether the device's controller answers (is connected).</summary>
    public static bool CommandIsSuccessful(this IDeviceRegistry registry, Device device)
    {
        return registry.IsReady(device);
    }

    public static DeviceController getController(this CloudHub hub, Device device, ReadMode mode)
    {
        return hub.FindForDevice(device, mode);
    }

    /// <summary>A hub's serial number is its MAC address.</summary>
    public static SatelliteCloud findSatelliteCloudByMAC(this CloudHub hub, string macAddress)
    {
        return hub.FindCloudBySerial(macAddress);
    }

    public static void removeSatelliteCloudClient(this CloudHub hub, SatelliteCloud cloud)
    {
        hub.RemoveEntry(cloud);
    }

    public static void RemoveCloud(this CloudHub hub, SatelliteCloud cloud)
    {
        hub.RemoveEntry(cloud);
    }

    /// <summary>
    /// An entry for a hub not yet connected; softRefreshDeviceAndSatelliteCloudData (ResetAllAsync) connects it.
    /// </summary>
    public static void addNewSatelliteCloudClient(this CloudHub hub, SatelliteCloud cloud)
    {
        hub.AddFakeController(cloud, LinkStateCodes.N4StatusCode.NotDiscovered);
    }

    public static Task softRefreshDeviceAndSatelliteCloudData(this CloudHub hub, bool throwOnFailure, bool retainUnconnected)
    {
        return hub.ResetAllAsync(throwOnFailure, retainUnconnected);
    }

    public static CommandResult GetSession(this CloudHub hub, Device device)
    {
        return hub.GetHubSession(device);
    }
}
