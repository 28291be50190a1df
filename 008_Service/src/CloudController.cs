/*
 * Wraps a device registry transport and exposes the provisioning, diagnostics, location, lighting,
 * lamp, enablement and cloud services that a ControllerBuilder creates for it. The constructor
 * calls RegisterHandler, which stores the transport and rebuilds the services from it, so a later
 * call swaps them all out, though the cloud manager is built only for a CloudHub.
 * ProvisionLocation drives setup: a multipan location gets a hub reset and an unjoin, and any
 * other location gets its USB station record created or updated, its station address and default
 * channel set, and its devices reassigned. The private helpers send station commands through
 * RetryRunner to the transport's first controller and throw ProvisioningException when a command
 * fails.
 */
using NodeDevice = NetworkNode;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

public partial class CloudController : ISatelliteService
{
    #region Private Fields

    /// <summary>
    /// Channel that SetDefaultChannel reads back and compares with, and writes to the station only
    /// when the value read differs.
    /// </summary>
    private const int DefaultChannel = 25;
    /// <summary>
    /// Replaced by each RegisterHandler call; every service below is built from the transport set
    /// at that time.
    /// </summary>
    internal IDeviceRegistry Transport;
    private ILocationCollector emitters;
    private IDeviceDiagnostics devices;
    private ISatelliteProvisioning provisioning;
    private ILightControl groups;
    private ILampService lamps;
    private IEnablementService enablement;
    /// <summary>
    /// Assigned only when the registered transport is a CloudHub, so on an instance built with any
    /// other transport Clouds returns null.
    /// </summary>
    internal ICloudManager PanState;
    /// <summary>
    /// Captured at construction and handed to ControllerBuilder; ProvisionLocation takes its own
    /// location parameter, which hides this field inside that method.
    /// </summary>
    private readonly Oblania.Data.Entities.Location location;
    /// <summary>
    /// When true, IsCloudActive returns true without looking the cloud up on the transport, and the
    /// flag is also passed to ControllerBuilder.
    /// </summary>
    private bool alwaysActive;
    private Oblania.Data.Endpoint serviceEndpoint;

    #endregion Private Fields

    #region Public Properties

    public Oblania.Data.Endpoint ServiceEndpoint
    {
        get
        {
            return serviceEndpoint;
        }

        private set
        {
            serviceEndpoint = value;
        }
    }

    /// <summary>
    /// Gets true if the transport is a hub controller service
    /// </summary>
    public bool IsConnected
    {
        get
        {
            return Transport is HubControllerService;
        }
    }

    /// <summary>
    /// Gets the Provisioning-related services for this node
    /// </summary>
    public ISatelliteProvisioning Provisioning
    {
        get
        {
            return provisioning;
        }
    }

    /// <summary>
    /// Gets the device services for this node
    /// </summary>
    public IDeviceDiagnostics Devices
    {
        get
        {
            return devices;
        }
    }

    /// <summary>
    /// Gets the group services for this node
    /// </summary>
    public ILightControl Groups
    {
        get
        {
            return groups;
        }
    }

    /// <summary>
    /// Gets the lamp services for this node
    /// </summary>
    public ILampService Lamps
    {
        get
        {
            return lamps;
        }
    }

    /// <summary>
    /// Gets the emitter services for this node
    /// </summary>
    public ILocationCollector Emitters
    {
        get
        {
            return emitters;
        }
    }

    /// <summary>
    /// Gets the enablement services for this node
    /// </summary>
    public IEnablementService Enablement
    {
        get
        {
            return enablement;
        }
    }

    /// <summary>
    /// Gets the cloud services for this node
    /// </summary>
    public ICloudManager Clouds
    {
        get
        {
            return PanState;
        }
    }

    /// <summary>
    /// Gets every single node below this one
    /// </summary>
    public IEnumerable<NodeDevice> Notices
    {
        get
        {
            // Treats the transport as a sequence of DeviceControllers and flattens each
            // controller's NetworkNodes into one sequence, built anew on every read.
            return Transport.SelectMany<DeviceController, NodeDevice>(node => node.NetworkNodes);
        }
    }

    #endregion Public Properties

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudController"/> class.
    /// </summary>
    /// <param name="transport">The transport.</param>
    /// <param name="location">The location.</param>
    /// <param name="serviceEndpoint">The service endpoint.</param>
    /// <param name="alwaysActive">if set to <c>true</c> every cloud counts as active.</param>
    public CloudController(IDeviceRegistry transport, Oblania.Data.Entities.Location location, Oblania.Data.Endpoint serviceEndpoint, bool alwaysActive = false)
    {
        this.alwaysActive = alwaysActive;
        ServiceEndpoint = serviceEndpoint;
        this.location = location;
        RegisterHandler(transport);
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Builds the services for the given transport.
    /// </summary>
    /// <param name="transport"></param>
    public void RegisterHandler(IDeviceRegistry transport)
    {
        Transport = transport;
        // Only a CloudHub supplies a session; for any other transport, CreateProvisioning receives
        // null.
        ControllerSession session = Transport is CloudHub ? (Transport as CloudHub).Hub : null;
        // The builder gets this controller, the new transport, the construction-time location and
        // the alwaysActive flag, so every service is tied to the same transport.
        ControllerBuilder builder = new ControllerBuilder(this, Transport, location, alwaysActive);
        provisioning = builder.CreateProvisioning(session);
        devices = builder.CreateDiagnostics();
        emitters = builder.CreateLocationCollector();
        groups = builder.CreateLightControl();
        lamps = builder.CreateLampService();
        enablement = builder.CreateEnablementService();
        // For a non-CloudHub transport PanState is not reassigned, so it keeps whatever value it
        // had before this call.
        if (transport is CloudHub)
        {
            PanState = builder.CreateCloudManager();
        }
    }

    public void RefreshControllers()
    {
        foreach (DeviceController node in Transport)
        {
            // Closes the link on each controller the transport enumerates; nothing is reopened
            // here.
            node.CloseLink();
        }
    }

    /// <summary>
    /// Joins the USB station to the location's network and reassigns the devices to it
    /// </summary>
    /// <param name="location"></param>
    /// <param name="networkTimeout"></param>
    /// <param name="ignoreDebugger"></param>
    /// <returns></returns>
    public async Task ProvisionLocation(Oblania.Data.Entities.Location location, int networkTimeout = 15, bool ignoreDebugger = false)
    {
        // Multipan locations take a separate path that never touches the USB station record and
        // returns early.
        if (location.IsMultipanCapable)
        {
            CloudHub multipan = Transport as CloudHub;
            await multipan.ResetAllAsync(false, true, false, 2, false);
            // The disconnected clouds are copied to a list before UnjoinDevices runs, so the
            // failure report reflects the hub state straight after the reset.
            IEnumerable<SatelliteCloud> unregisteredClouds = multipan.DisconnectedClouds.ToList<SatelliteCloud>();
            await Provisioning.UnjoinDevices(new List<Device>(), null);
            // Every cloud still unregistered becomes one failure, and all of them are thrown
            // together in a single ProvisioningException after the unjoin has already run.
            if (unregisteredClouds.Any<SatelliteCloud>())
            {
                List<IFailureInfo> failures = new List<IFailureInfo>();
                foreach (SatelliteCloud cloud in unregisteredClouds)
                {
                    failures.Add(new DongleCommunicationError<Device>(cloud, "Controller not initialized (not found on construction), status " + multipan.GetStatus(cloud)));
                }
                throw new ProvisioningException(failures);
            }
            return;
        }

        // Reuses the location's active network when there is one; otherwise a new Network is built
        // from the location's secure-installation flag and networkTimeout, which defaults to 15.
        Network network = location.ActiveNetwork;
        if (network == null)
        {
            network = new Network(location, location.IsSecureInstallation, networkTimeout);
        }
        (Transport as LightingScope).ParentNetwork = network;
        Device usbDevice = null;
        // The station must answer the TxRx test first, because its long address is the key for
        // finding an existing USB device record.
        ulong longAddress = await TestTxRx();
        string emberVersion = await GetUsbVersionInfo();
        usbDevice = location.GetExistingUsbFromMAC(longAddress);
        // With no match by MAC, a new UsbDevice takes the location's next logical address; for a
        // logical address of 7 the name becomes "N1 - 7".
        if (usbDevice == null)
        {
            ushort logicalAddress = location.GetNextLogical();
            UsbDevice newDevice = new UsbDevice(location);
            newDevice.LongAddress = longAddress;
            newDevice.LogicalAddress = logicalAddress;
            newDevice.Name = "N1 - " + newDevice.LogicalAddress;
            newDevice.Status = Device.DeviceStatus.BeingImported;
            // FirstOrDefault leaves Level null when the location has no levels.
            newDevice.Level = location.Levels.FirstOrDefault<Oblania.Data.Entities.Level>();
            newDevice.Network = network;
            newDevice.EmberVersion = emberVersion;
            newDevice.DeviceType = Oblania.Controller.Controller.DeviceTypes.UsbStation;
            usbDevice = newDevice;
        }
        else
        {
            // An existing record keeps its addresses and name; only the network and version string
            // are refreshed.
            usbDevice.Network = network;
            usbDevice.EmberVersion = emberVersion;
        }
        // The station address is taken from the chosen device record and applied to the transport
        // entry for this network.
        DeviceAddress frame = DeviceExtensions.ToDeviceParams(usbDevice);
        Transport[network].SetStationAddress(frame);
        // The channel step is skipped while a debugger is attached, unless ignoreDebugger is true.
        if (!Debugger.IsAttached || ignoreDebugger)
        {
            await SetDefaultChannel();
        }
        await Provisioning.ReassignDevices(new List<Device>(), network, false);
    }

    public async Task SetPanMode(bool multipan)
    {
        // Unlike the multipan path in ProvisionLocation, which always passes false, this forwards
        // the caller's multipan flag as the first reset argument.
        await Transport.ResetAllAsync(multipan, true, false, 2, false);
    }

    public async Task SetNetworksEnabled(IEnumerable<Network> networks, bool force)
    {
        await Transport.SetPowerAsync(networks, force);
    }

    /// <summary>
    /// Gets a value indicating whether this node contains a given satellite cloud
    /// </summary>
    /// <param name="cloud"></param>
    /// <returns></returns>
    public bool IsCloudActive(SatelliteCloud cloud)
    {
        if (alwaysActive)
        {
            return true;
        }
        // Looks up the transport entry that holds this cloud and reports its IsActive flag.
        return Transport.FindForDevice(cloud).IsActive;
    }

    public IEnumerable<SatelliteCloud> ActiveClouds
    {
        get
        {
            // A transport that is not a CloudHub yields a new empty list on each read rather than
            // null.
            if (!(Transport is CloudHub))
            {
                return new List<SatelliteCloud>();
            }
            return (Transport as CloudHub).DisconnectedClouds;
        }
    }

    /// <summary>
    /// Disposes the transport
    /// </summary>
    public void StartAll()
    {
        Transport.Dispose();
    }

    #endregion Public Methods

    #region Private Methods

    private async Task<ulong> TestTxRx()
    {
        DeviceAddress frame = new DeviceAddress();
        // Only this field of the request frame is set, to 0, before the frame is sent.
        frame.tvtiittqqf = 0ul;
        // First throws when the transport holds no controllers, so ProvisionLocation fails before
        // it changes any device record.
        DeviceController node = Transport.First<DeviceController>();
        FrameResponse response = await RetryRunner.RunAsync<FrameResponse>(node, () => node.TestStationTxRx(frame), 3, 0);
        if (response.WasSuccessful())
        {
            return response.StationLongAddress;
        }
        // The response status text is carried in the MessageFailure so callers can tell which
        // command failed.
        throw new ProvisioningException(new MessageFailure("TestTxRx", response.Status.ToString()));
    }

    private async Task<string> GetUsbVersionInfo()
    {
        DeviceController node = Transport.First<DeviceController>();
        VersionInfoResponse result = await RetryRunner.RunAsync<VersionInfoResponse>(node, () => node.GetOwnVersionInfo(), 3, 0);
        if (result.WasSuccessful())
        {
            // The raw version from the response is formatted by VersionComparer before it is
            // stored as the device's EmberVersion.
            return VersionComparer.FormatVersion(result.VersionData.Version);
        }
        throw new ProvisioningException(new MessageFailure("GetVersionInfoUSB", result.Status.ToString()));
    }

    private async Task SetDefaultChannel()
    {
        DeviceController node = Transport.First<DeviceController>();
        DefaultChannelResponse channelResult = await RetryRunner.RunAsync<DefaultChannelResponse>(node, () => node.GetDefaultChannel(new DeviceAddress((ushort)0, 0ul)), 3, 0);
        // A successful read that returns 25 makes the write unnecessary, but a failed read or any
        // other channel, such as 11, falls through to the write.
        if (!channelResult.WasNotSuccessful() && channelResult.Channel == DefaultChannel)
        {
            return;
        }
        GenericHandler handlerResult = await RetryRunner.RunAsync<GenericHandler>(node, () => node.SetDefaultChannel(new DeviceAddress((ushort)0, 0ul), (byte)DefaultChannel), 3, 0);
        if (handlerResult.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure("ProvisioningSetDefaultChannel", handlerResult.Status.ToString()));
        }
        // After a successful write, the method waits two seconds before returning, so
        // ReassignDevices in ProvisionLocation starts only after that pause.
        await Task.Delay(2000);
    }

    #endregion Private Methods
}
