/*
 * Simulates satellite provisioning without hardware, implementing ISatelliteProvisioning by
 * building fake clouds and devices with a FakeEntityFactory and changing entities of the given
 * Location directly. The constructor seeds the factory's MAC sequence from the location's existing
 * devices, and the location's logical-address allocator is shared by every method that provisions
 * something. GetClouds and GetNetworkDevices create unprovisioned entities, JoinCloud and
 * AssignDeviceToNetwork provision them, and AssignDeviceGroups then places lamps in groups or
 * builds keypad buttons. Many members complete at once with no effect, two throw
 * NotSupportedException, and the status queries report success or a synced state.
 */
using StatusCodes = EnumCodec;
using Oblania.Controller;
using Oblania.Data.Entities;
using Oblania.Data.Faker;
using Oblania.Data.Services;
using Oblania.Generated;
using Oblania.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class SimulatedDeviceNetwork : ISatelliteProvisioning {
    #region Fields

    /// <summary>
    /// Firmware string stamped on every fabricated cloud, PAR, satellite, child lamp and keypad as
    /// its Ember or Imx version.
    /// </summary>
    private const string TestFirmwareVersion = "1.16.1+TEST";
    private const string TestChipFirmwareVersion = "2.6.0+0";

    private readonly ControllerSession session;
    private readonly Location location;
    /// <summary>
    /// Hands out MAC addresses in sequence; GetClouds takes one per cloud, so the sequence advances
    /// across calls.
    /// </summary>
    private readonly FakeEntityFactory entityFactory;

    #endregion

    #region Constructors

    public SimulatedDeviceNetwork(ControllerSession session, Location location) {
        this.session = session;
        this.location = location;
        entityFactory = new FakeEntityFactory();
        // On a location with devices, the largest existing LongAddress is passed to SetNextMac so
        // new addresses are placed relative to those in use; on an empty location the factory
        // keeps its own starting point.
        if (location.AllDevices.Count() > 0) {
            entityFactory.SetNextMac(location.AllDevices.Select(device => device.LongAddress).OrderByDescending(address => address).First());
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Exposes the session handed to the constructor, unchanged.
    /// </summary>
    public ControllerSession Options {
        get { return session; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Each call builds 100 new clouds with serials and names "KJ0" to "KJ99"; serials repeat
    /// between calls while each cloud draws a fresh MAC. There is no await, so the task is already
    /// complete when returned.
    /// </summary>
    public async Task<IEnumerable<SatelliteCloud>> GetClouds() {
        List<SatelliteCloud> satClouds = new List<SatelliteCloud>();

        for (int i = 0; i < 100; i++) {
            var cloud = new SatelliteCloud(location);
            cloud.SerialNumber = "KJ" + i;
            cloud.Name = cloud.SerialNumber;
            cloud.DeviceType = Oblania.Controller.Controller.DeviceTypes.Cloud;
            cloud.LongAddress = entityFactory.NextMac();
            satClouds.Add(cloud);
        }
        return satClouds;
    }

    /// <summary>
    /// Links cloud and network both ways and takes a new logical address from the location; calling
    /// it twice for one cloud consumes a second address. The force flag is ignored.
    /// </summary>
    public async Task JoinCloud(SatelliteCloud cloud, Network network, bool force = false) {
        cloud.Status = Device.DeviceStatus.Provisioned;
        cloud.Network = network;
        network.ParentDevice = cloud;
        cloud.ImxVersion = TestFirmwareVersion;
        cloud.EmberVersion = TestFirmwareVersion;
        cloud.LogicalAddress = location.GetNextLogical();
    }

    public async Task ApplyCloudJoin(SatelliteCloud cloud, Network network, bool force) {
    }

    public async Task UnjoinSatellite(Satellite satellite, Network network) {
    }

    public Task ClearNetwork(Network network) {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Flushes all discovered network devices
    /// </summary>
    public Task UnjoinDevices(IEnumerable<Device> devices, Network network=null) {
        location.FlushDiscoveredDevices();
        return Task.FromResult(true);
    }

    /// <summary>
    /// Flushes all discovered network devices
    /// </summary>
    public Task ReassignDevices(IEnumerable<Device> devices, Network network, bool keepDiscovered = false) {
        // The device list is not used; the only effect is the flush, skipped when keepDiscovered
        // is true.
        if (!keepDiscovered) { location.FlushDiscoveredDevices(); }
        return Task.FromResult(true);
    }

    public void ResetProvisioning() {
    }

    public Task<bool> IsNetworkProvisioned(Network network) {
        return Task.FromResult(true);
    }

    public Task<bool> IsNetworkReady(Network network) {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Returns 200 unprovisioned devices in a fixed order: 50 PARs, 50 satellites asked to have 40
    /// lamps each, 50 classic or slim keypads and 50 X2 keypads. The flush, attempts and force
    /// arguments are ignored.
    /// </summary>
    public async Task<IEnumerable<Device>> GetNetworkDevices(
            Network network, bool flush = true, int attempts = 2, bool force = false) {
        List<Device> fakeDevices = new List<Device>();
        // Taken once per call and used only inside serial numbers, so every device of one call
        // shares it; if it returns 7, the fourth PAR is "KA7_3".
        int nextLogicalLamp = location.GetNextLogical();
        for (int i = 0; i < 50; i++) {
            var para = entityFactory.NewPAR(location, false, false);
            para.Network = network;
            para.SerialNumber = BuildSerialNumber("KA", nextLogicalLamp, i);
            para.EmberVersion = TestFirmwareVersion;
            para.ChipFirmwareVersion = TestChipFirmwareVersion;
            fakeDevices.Add(para);
        }
        for (int i = 0; i < 50; i++) {
            ushort lampNum = 40;
            var sat = entityFactory.NewSatellite(location, lampNum, false, false);
            foreach (Lamp childLamp in sat.Lamps) {
                childLamp.ChipFirmwareVersion = TestChipFirmwareVersion;
                childLamp.EmberVersion = TestFirmwareVersion;
            }
            sat.SerialNumber = BuildSerialNumber("KD", nextLogicalLamp, i);
            sat.EmberVersion = TestFirmwareVersion;
            sat.ImxVersion = TestFirmwareVersion;
            fakeDevices.Add(sat);
        }
        for (int i = 0; i < 50; i++) {
            var kp = entityFactory.NewKeypad(location, false);
            kp.EmberVersion = TestFirmwareVersion;
            kp.ImxVersion = TestFirmwareVersion;
            // Odd indexes give Slim with suffix "S", even ones Classic with "T"; index 3 with
            // logical 7 gives "KC7_3S".
            bool isSlimType = (i % 2 == 1);
            kp.FaceplateType = isSlimType ? FaceplateType.Slim : FaceplateType.Classic;
            string additional = isSlimType ? "S" : "T";
            kp.SerialNumber = BuildSerialNumber("KC", nextLogicalLamp, i) + additional;
            fakeDevices.Add(kp);
        }
        for (int i = 0; i < 50; i++) {
            var kp = entityFactory.NewKeypad(location, false);
            kp.IsX2 = true;
            // Offset cycles 0 to 6, so the faceplate is the enum value 4 to 10; index 9 gives
            // offset 2, value 6 and serial "KS7_9_2".
            int offset = i % 7;
            kp.FaceplateType = (FaceplateType) (offset+4);
            kp.SerialNumber = BuildSerialNumber("KS", nextLogicalLamp, i) + "_" + offset;
            kp.EmberVersion = TestFirmwareVersion;
            fakeDevices.Add(kp);
        }
        return fakeDevices;
    }

    public async Task SyncAll() {
    }

    /// <summary>
    /// Joins prefix, logical address, underscore and index, so ("KA", 12, 0) gives "KA12_0".
    /// </summary>
    private string BuildSerialNumber(string prefix, int logicalAddress, int index) {
        return prefix + logicalAddress + "_" + index;
    }

    /// <summary>
    /// Gives the device the network, Provisioned status and a new logical address; a satellite's
    /// lamps reuse the satellite's address rather than taking their own.
    /// </summary>
    public Task AssignDeviceToNetwork(Device device, Network network) {
        device.Network = network;
        device.Status = Device.DeviceStatus.Provisioned;
        device.LogicalAddress = location.GetNextLogical();
        if (device is Satellite) {
            foreach (Lamp lamp in (device as Satellite).Lamps) {
                lamp.LogicalAddress = device.LogicalAddress;
                lamp.Status = Device.DeviceStatus.Provisioned;
            }
        }
        // A lamp is attached as a lamp; a satellite with provisioned lamps has each lamp attached
        // before itself; any other device, including a satellite without provisioned lamps, is
        // attached as a plain device.
        if (device is Lamp) {
            DeviceEntityHelper.AttachNewLamp(network.Location, device as Lamp, network);
        } else if (device is Satellite && (device as Satellite).ProvisionedLamps.Count() > 0) {
            foreach (Lamp lamp in (device as Satellite).ProvisionedLamps) {
                DeviceEntityHelper.AttachNewLamp(network.Location, lamp, network);
            }
            DeviceEntityHelper.AttachNewDevice(network.Location, device, network);
        }
        else {
            DeviceEntityHelper.AttachNewDevice(network.Location, device, network);
        }
        device.Status = Device.DeviceStatus.Provisioned;
        return Task.FromResult(true);
    }

    /// <summary>
    /// Lamps join every given group and a satellite's provisioned lamps join every group; keypads
    /// get a master group and buttons instead. Devices of any other type are left unchanged.
    /// </summary>
    public async Task AssignDeviceGroups(Device device, IEnumerable<Group> groups) {
        if (device is Lamp) {
            foreach (Group group in groups) {
                DeviceEntityHelper.AddLampToGroup(device as Lamp, group);
            }
        } else if (device is Satellite) {
            var sat = device as Satellite;
            if (sat.ProvisionedLamps != null && sat.ProvisionedLamps.Any()) {
                foreach (var group in groups) {
                    foreach (var lamp in sat.ProvisionedLamps) {
                        DeviceEntityHelper.AddLampToGroup(lamp, group);
                    }
                }
            }
        } else if (device is Keypad) {
            var keypad = device as Keypad;
            if (keypad.Location == null) {
                throw new Exception("Cannot Initialize a keypad without an associated location");
            }
            // Any exception while taking a group address or building the master group is replaced
            // by one carrying the device-limit message.
            try {
                MasterGroup masterGroup = new MasterGroup(
                    keypad.Location.GetNextGroupLogicalAddress(),
                    keypad.Location);
                keypad.MasterGroup = masterGroup;
            } catch(Exception) {
                throw new Exception("Cannot Initialize Keypad: Device limit 1024 reached on location");
            }
            // Builds twelve buttons, indexes 0 to 11 named "Btn 0" to "Btn 11", each taking its
            // own logical address from the location and getting its own master group.
            for (int i = 0; i < 12; i++) {
                string personality = ("Btn " + i);
                KeypadButton btn = new KeypadButton(
                    personality, i, keypad.Location.GetNextLogical(),
                    keypad, keypad.Location
                );
                btn.MasterGroup = new MasterGroup(keypad.Location);
                keypad.AddButton(btn);
            }
            keypad.InitializeFaceplate();

            // Only the first group is used; with no groups this sets null.
            keypad.OrganizationalGroup = groups.FirstOrDefault();
        }
    }

    public Task UnjoinDevicesLegacy(IEnumerable<Device> devices) {
        throw new NotSupportedException();
    }

    public Task FlushPendingJobs() {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Deprovisions the cloud at once and returns a completed task.
    /// </summary>
    public Task RemoveCloud(SatelliteCloud cloud) {
        cloud.Deprovision();
        return Task.FromResult(1);
    }

    public Task MoveDevice(Device device, Network network, bool force) {
        return Task.FromResult(true);
    }

    public Task ReconcileAll() {
        return Task.FromResult(true);
    }

    public Task<IEnumerable<Device>> GetDeviceNeighbors(Device device) {
        throw new NotSupportedException();
    }

    public Task LinkDevices(Device source, Device target) {
        return Task.FromResult(true);
    }

    public Task SwapDevices(Device oldDevice, Device newDevice) {
        return Task.FromResult(true);
    }

    public Task ResetSatellite(Satellite satellite) {
        return Task.FromResult(true);
    }

    public async Task<Device> FindDeviceByName(string name, Network network) {
        return null;
    }

    /// <summary>
    /// The response is signalled complete with LibrarySynced before it is returned, so a caller
    /// waiting on it does not block.
    /// </summary>
    public async Task<CommandResponse2> GetNetworkSummary(Network network, bool force = false) {
        var response = new CommandResponse2();
        response.SignalComplete(new OblaniaStatus(StatusCodes.OblaniaStatusCode.LibrarySynced, 0));
        return response;
    }

    public Task PlaceLocationDevice(Location targetLocation, Device device, IEnumerable<Device> devices = null) {
        return Task.FromResult(true);
    }

    public Task PrepareSatellite(Satellite satellite, bool force = false) {
        // Sets NumLinearOnNetwork to the satellite's current count of provisioned lamps.
        satellite.NumLinearOnNetwork = satellite.ProvisionedLamps.Count();
        return Task.FromResult(true);
    }

    public async Task<DeviceResult<Device>> GetDeviceRoute(Device device) {
        return null;
    }

    /// <summary>
    /// Reports Synced for any location without inspecting it.
    /// </summary>
    public async Task<SyncResult>
            GetLocationStatus(Location targetLocation) {
        SyncResult status = new SyncResult();
        status.Status = SyncResult.SyncConfirmationStatus.Synced;
        return status;
    }

    public async Task DetachSatellite(Satellite satellite) {
    }

    /// <summary>
    /// Reports true without using the persistence service.
    /// </summary>
    public Task<bool> CheckPersistence(IPersistenceService persistenceService, bool force = false) {
        return Task.FromResult(true);
    }

    #endregion
}
