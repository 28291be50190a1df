using NodeDevice = NetworkNode;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data;
using Oblania.Data.Entities;

/// <summary>
/// Property names differ from their types: Devices is diagnostics, Groups is light control and
/// Emitters is the location collector.
/// </summary>
public interface ISatelliteService
{
    ISatelliteProvisioning Provisioning { get; }

    IDeviceDiagnostics Devices { get; }

    ILightControl Groups { get; }

    ILampService Lamps { get; }

    ILocationCollector Emitters { get; }

    IEnablementService Enablement { get; }

    ICloudManager Clouds { get; }

    IEnumerable<NodeDevice> Notices { get; }

    /// <summary>
    /// timeout defaults to 15 and force defaults to false.
    /// </summary>
    Task RefreshLocation(Location location, int timeout = 15, bool force = false);

    Task SetAllEnabled(bool enabled);

    Task SetNetworksEnabled(IEnumerable<Network> networks, bool enabled);

    void RegisterHandler(IDeviceRegistry registry);

    IEnumerable<SatelliteCloud> ActiveClouds { get; }

    bool IsCloudActive(SatelliteCloud satelliteCloud);

    void StartAll();

    void StopAll();

    Endpoint ServiceEndpoint { get; }

    bool IsConnected { get; }

    /// <summary>The keypads a hub reports (read when the hub is provisioned).</summary>
    IHubKeypads KeypadService { get; }

    /// <summary>Where a device's unjoin is reported.</summary>
    IDeviceEvents DeviceEvents { get; }

    /// <summary>The account's API key the hub is provisioned with, and its kind.</summary>
    string ApiKey { get; }

    string ApiType { get; }
}

public interface IHubKeypads
{
    Task GetNumKeypadsAsync(SatelliteCloud satelliteCloud);
}

public interface IDeviceEvents
{
    void NotifyDeviceUnjoined(Device device);
}
