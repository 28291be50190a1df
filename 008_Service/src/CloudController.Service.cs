using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// ISatelliteService's members on the controller: RefreshLocation provisions the location, SetAllEnabled sets the
/// PAN mode, StopAll refreshes the controllers, and what a hub's provisioning reports through.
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
    /// The number of keypads a hub holds (GetNumKeypads, asked through the hub's controller); a hub that doesn't
    /// answer fails its provisioning.
    /// </summary>
    public async Task GetNumKeypadsAsync(SatelliteCloud satelliteCloud)
    {
        DeviceController controller = Transport.FindForDevice(satelliteCloud, ReadMode.Cached);
        SatelliteResponse response = controller.RequestHub<SatelliteResponse>(EnumCodec.OpcodeType.kOpcodeType_GetNumKeypads, null);
        await ResponseVerificationExtensions.VerifyDeviceAsync(response, satelliteCloud);
    }

    /// <summary>A device's unjoin, kept as the location's event (as the provisioners keep a replaced lamp).</summary>
    public void NotifyDeviceUnjoined(Device device)
    {
        new Oblania.Data.Services.PersistenceService(ServiceEndpoint).CreateEvent(Event.EventTypes.DeviceDeprovisioned,
            "Device unjoined: " + device.Name, device.Location, device);
    }
}
