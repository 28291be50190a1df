using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>
/// An open installation's connection to its hubs and devices, as the screens call it (the detail screen hands it to
/// the organization, diagnostics, device settings, publish and control screens and to their tree items).
/// Callers in other files may add the members they call with another <c>partial interface AppContext</c>.
/// </summary>
public partial interface AppContext
{
    bool IsRemoteConnection { get; }

    /// <summary>True while another installer holds the installation, so hubs can't be added or removed.</summary>
    bool IsLocked { get; }

    bool IsPartitionConnected(E.SatelliteCloud satelliteCloud);

    bool IsHubConnected(E.SatelliteCloud satelliteCloud);

    bool ShowAlcyone(E.SatelliteCloud satelliteCloud);

    Task UpdateStatusAsync(bool force);

    Task UpdateNetworksAsync(HashSet<E.Network> networks, bool force);

    IHubAddressFormatter AddressFormatter { get; }

    IProvisioningOperations ProvisioningService { get; }

    IIdentityOperations Api { get; }

    IDataSyncOperations Sync { get; }

    IDiagnosticsOperations Diagnostics { get; }

    IBroadcastOperations Broadcast { get; }

    IDeviceStatusOperations Devices { get; }

    ILampOperations LampOperations { get; }

    IHubNetworkSettings _Network { get; }

    /// <summary>A device's identify light (the tree items').</summary>
    IIdentifyLight IdentifyLight { get; }
}

/// <summary>Partial: other files add the light calls they make.</summary>
public partial interface IIdentifyLight
{
    /// <summary>Starts the device's identify light for the timeout (seconds); true when the device answered.</summary>
    Task<bool> StartIdentifyAsync(E.Device device, ushort timeout, IdentifyOptions options);

    /// <summary>Stops the device's identify light.</summary>
    Task StopIdentifyAsync(E.Device device);
}

/// <summary>How an identify runs: once (a selected item) or continuously (a checked item).</summary>
public enum IdentifyOptions
{
    ytwvjtnfhu,
    ytwvjtnfhv
}

public interface IHubAddressFormatter
{
    string GetIpAddress(E.SatelliteCloud satelliteCloud);
}

public interface IProvisioningOperations
{
    Task SynchronizeAsync();

    Task OpenNetworkAsync(E.Network network);

    Task<IEnumerable<E.Device>> DiscoverDevicesAsync(E.Network network, bool clearExisting, int maximumDevices, bool secure);
}

public interface IIdentityOperations
{
    Task<bool> SetIdentityLightAsync(E.Device device, int seconds, Action finished);

    Task ResetIdentityLightAsync(E.Device device);
}

public interface IDataSyncOperations
{
    Task UpdateAllDataAsync(E.Device device);
}

public interface IDiagnosticsOperations
{
    Task UpdateNetworkMetaDataAsync(E.Network network);

    Task UpdateCpuStatusAsync(E.Device device);

    Task RunBroadcastAckTestAsync(E.Device device, ushort address, List<ushort> logicalAddresses);

    Task UpdateIsInEmergencyModeAsync(E.Device device);

    Task UpdateEmitterVfStatusAsync(E.Device device);

    Task UpdateIsBrownedOutAsync(E.Satellite satellite);

    void CheckBrownoutFirmware(E.Satellite satellite);

    Task UpdateX2DimmerFaultCodeAsync(E.Keypad keypad);

    Task UpdateDimmerFaultCodeAsync(E.DistributedController controller);
}

public interface IBroadcastOperations
{
    Task ClearBroadcastStatusBitsAsync(E.Device device, ushort address);

    Task SetBroadcastAckAddressesAsync(E.Device device, ushort address, List<ushort> logicalAddresses);
}

public interface IDeviceStatusOperations
{
    Task UpdateDeviceStatusAsync(E.Location location, E.Device device, IProgress<string> progress);

    Task UpdateDeviceLinearCountAsync(E.Satellite satellite, bool force);
}

public interface ILampOperations
{
    Task UpdateLampAsync(E.Group group, double intensity, bool power, bool fade, int delay, int attempts);
}

public interface IHubNetworkSettings
{
    Task UpdateTelnetSettings(E.SatelliteCloud satelliteCloud, bool publish);
}
