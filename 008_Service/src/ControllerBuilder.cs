using Oblania.Data.Entities;

/// <summary>
/// Builds a CloudController's services over its registry:
/// the simulated pieces for a controller whose clouds all count as active
/// (a sync's), else the real ones; the provisioning, the lamps' groups and the enablement checks are always the
/// real ones, and the cloud manager (SatelliteCloudPublisher) is built for a hub registry only.
/// </summary>
public class ControllerBuilder
{
    private readonly ISatelliteService service;
    private readonly IDeviceRegistry registry;
    private readonly Location location;
    private readonly bool simulate;

    public ControllerBuilder(ISatelliteService service, IDeviceRegistry registry, Location location, bool simulate)
    {
        this.service = service;
        this.registry = registry;
        this.location = location;
        this.simulate = simulate;
    }

    /// <summary>The provisioning over the registry's hubs (a hub registry with its cloud session).</summary>
    public ISatelliteProvisioning CreateProvisioning(ControllerSession session)
    {
        if (registry is CloudHub)
        {
            return new NetworkProvisioner(service, registry as CloudHub, location, session);
        }
        return new NetworkProvisioner(service, registry as LightingScope, location);
    }

    /// <summary>The device checks (versions, serials, a satellite's linears).</summary>
    public IDeviceDiagnostics CreateDiagnostics()
    {
        return new SatelliteProvisioner(service, registry);
    }

    /// <summary>The location collector (the publish of a location's devices).</summary>
    public ILocationCollector CreateLocationCollector()
    {
        if (simulate)
        {
            return new DeviceQueryService();
        }
        return new DevicePublisher(service, registry);
    }

    /// <summary>The light control.</summary>
    public ILightControl CreateLightControl()
    {
        if (simulate)
        {
            return new LightingService();
        }
        return new LightingService2(registry);
    }

    /// <summary>The lamps' groups.</summary>
    public ILampService CreateLampService()
    {
        return new DeviceGroupManager(registry);
    }

    /// <summary>The enablement checks.</summary>
    public IEnablementService CreateEnablementService()
    {
        return new DeviceOperations(registry);
    }

    /// <summary>The cloud manager of a hub registry (CloudController asks for it only for a CloudHub).</summary>
    public ICloudManager CreateCloudManager()
    {
        return new SatelliteCloudPublisher(registry as CloudHub);
    }
}
