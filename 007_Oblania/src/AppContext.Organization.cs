using System.Collections.Generic;
using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>What the hub provisioning screen asks of the installation's connection.</summary>
public partial interface AppContext
{
    /// <summary>Hub discovery and provisioning (008's NetworkProvisioner has both calls).</summary>
    IHubProvisioning NetworkService { get; }

    /// <summary>The hubs' network setup after provisioning.</summary>
    IPanSetup PanSetup { get; }

    /// <summary>The identify light of the diagnostics items: the one IdentifyLight gives.</summary>
    IIdentifyLight ConjureManager { get; }
}

public static class IdentifyLightExtensions
{
    /// <summary>
    /// Makes the device show where it is: its identify light once, for the tree items' identify
    /// timeout (DeviceTreeItem's 30 s, which the diagnostics item passes).
    /// </summary>
    public static Task<bool> IndicateLocation(this IIdentifyLight light, E.Device device)
    {
        return light.StartIdentifyAsync(device, 30, IdentifyOptions.ytwvjtnfhu);
    }
}

public partial interface IHubProvisioning
{
    Task<IEnumerable<E.SatelliteCloud>> GetUnprovisionedSatelliteCloudsAsync();

    Task ProvisionSatelliteCloudAsync(E.SatelliteCloud satelliteCloud, E.Network network, bool useDebugKeepApiAuthDisabled);

    /// <summary>A discovered device joined to the installation's network (a logical address, attached to the location).</summary>
    Task AssignDeviceToNetwork(E.Device device, E.Network network);

    /// <summary>A discovered satellite given its address on the network before it joins.</summary>
    Task AssignSatelliteToNetworkAsync(E.Satellite satellite, E.Network network);

    /// <summary>
    /// Finishes a provisioning run on the network: the discovered list flushed (unless forceRejoin), the network
    /// checked, the added lamps and satellites given their settings and placed.
    /// </summary>
    Task RefreshDiscovery(IEnumerable<E.Device> devices, E.Network network, bool forceRejoin);

    /// <summary>A provisioned device put into its groups on the device (lamp groups, keypad and controller bindings).</summary>
    Task AddDeviceToGroupsAsync(E.Device device, IEnumerable<E.Group> groups);
}

/// <summary>Partial: other files add the setup calls they make.</summary>
public partial interface IPanSetup
{
    /// <summary>Sets up the provisioned hubs' networks ("SetupPANs"); a ProvisioningException on failure.</summary>
    Task SetupPANs();
}
