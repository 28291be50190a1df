using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// ISatelliteService's members the controller holds under other names (its renamed twin DeviceHub keeps the
/// same order: OpenProject = Connect, SetOnline, Stop = Clear), its services under the hidden names
/// NetworkProvisioner reads them by, and what a hub's provisioning reports through.
/// </summary>
public partial class CloudController : IHubKeypads, IDeviceEvents
{
    public Task RefreshLocation(Location location, int timeout = 15, bool force = false)
    {
        return ProvisionLocation(location, timeout, force);
    }

    public Task SetAllEnabled(bool enabled)
    {
        return SetPanMode(enabled);
    }

    public void StopAll()
    {
        RefreshControllers();
    }

    public IDeviceDiagnostics qukqbvbleq
    {
        get { return Devices; }
    }

    public ILampService qukqbvbles
    {
        get { return Lamps; }
    }

    public ILocationCollector qukqbvblet
    {
        get { return Emitters; }
    }

    public IEnablementService qukqbvbleu
    {
        get { return Enablement; }
    }

    /// <summary>
    /// The account the hub is provisioned for, as the hub registry's cloud session holds it (its token and its
    /// kind); a registry without a session (one controller) has none.
    /// </summary>
    public string ApiKey
    {
        get { return Session != null ? Session.Settings.Account.Token : null; }
    }

    public string ApiType
    {
        get { return Session != null ? Session.Settings.Account.Tag : null; }
    }

    private ControllerSession Session
    {
        get { return Transport is CloudHub ? (Transport as CloudHub).Hub : null; }
    }

    public IHubKeypads KeypadService
    {
        get { return this; }
    }

    public IDeviceEvents DeviceEvents
    {
        get { return this; }
    }

    /// <summary>
    /// The number of keypads a hub holds: no 010 opcode or record carries it (010's keypad messages address one
    /// keypad), so it is refused.
    /// </summary>
    public Task GetNumKeypadsAsync(SatelliteCloud satelliteCloud)
    {
        throw new System.NotSupportedException("GetNumKeypads: no 010 record carries a hub's keypad count.");
    }

    /// <summary>A device's unjoin, kept as the location's event (as the provisioners keep a replaced lamp).</summary>
    public void NotifyDeviceUnjoined(Device device)
    {
        new Oblania.Data.Services.PersistenceService(ServiceEndpoint).CreateEvent(Event.EventTypes.DeviceDeprovisioned,
            "Device unjoined: " + device.Name, device.Location, device);
    }
}
