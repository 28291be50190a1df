using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// What the screens opened from an installation's detail ask of it: show the publish screen and publish a device
/// set. InstallationDetailModuleViewModel implements it and hands itself to those screens.
/// </summary>
public interface IInstallationDetailCommands
{
    void BeginPublish();

    Task PublishAsync(DeviceSet deviceSet, bool promptIfNeeded, bool acquireChanges);

    Task PublishAsync(DeviceSet deviceSet, ISet<Device> devices, bool promptIfNeeded, bool confirmIfNeeded, bool printIfNeeded, bool displayInstaller);
}

/// <summary>
/// Extension methods of IInstallationDetailCommands: each runs its BeginPublish or the PublishAsync of its arguments.
/// </summary>
public static class InstallationDetailCommandNames
{
    public static void PrepareForPublish(this IInstallationDetailCommands commands) => commands.BeginPublish();

    public static Task PublishDevicesAsync(this IInstallationDetailCommands commands, DeviceSet deviceSet, bool promptIfNeeded, bool acquireChanges)
        => commands.PublishAsync(deviceSet, promptIfNeeded, acquireChanges);

    public static Task SendToDeviceManager(this IInstallationDetailCommands commands, DeviceSet deviceSet, ISet<Device> devices, bool promptIfNeeded, bool confirmIfNeeded, bool printIfNeeded, bool displayInstaller)
        => commands.PublishAsync(deviceSet, devices, promptIfNeeded, confirmIfNeeded, printIfNeeded, displayInstaller);

    public static Task SyncPropertiesFromSatellitesAsync(this IInstallationDetailCommands commands, DeviceSet deviceSet, ISet<Device> devices, bool promptIfNeeded, bool confirmIfNeeded, bool printIfNeeded, bool displayInstaller)
        => commands.PublishAsync(deviceSet, devices, promptIfNeeded, confirmIfNeeded, printIfNeeded, displayInstaller);

    public static Task UpdateDevicesInLocation(this IInstallationDetailCommands commands, DeviceSet deviceSet, ISet<Device> devices, bool noPeers, bool updateEnergyReports, bool updateWirelessParams, bool updateLighting)
        => commands.PublishAsync(deviceSet, devices, noPeers, updateEnergyReports, updateWirelessParams, updateLighting);
}
