using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.Organization;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// A device's provisioning into its groups (the organization screen's ProvisionDevices, as the detail screen's
    /// GoToOrganization makes the screen) and a device's replacement (the detail screen's ReplaceDeviceCommand), over the
    /// installation's connection to one hub on the device stand-in, which the program is pointed at as the hub
    /// provisioning tests point it (HubProvisioningTests.OnStandIn).
    /// </summary>
    public class DeviceProvisioningTests
    {
        // ProvisionDevices: a discovered lamp checked into a selected group joins the hub's network and, once its versions
        // and chip are read, joins the group and has its triac set with its state stored again.
        [Fact]
        public Task A_lamp_provisioned_into_a_group_joins_it_and_has_its_triac_set()
        {
            return WithInstallation(async (location, network, connection, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var lamp = NewLamp(location, 0x0011223344556699UL, "1234567890");
                HoldLampVersions(standIn);

                Assert.True(await Provision(location, connection, lamp, group));

                Assert.Contains(lamp, group.Lamps);
                Assert.Equal(Device.DeviceStatus.Provisioned, lamp.Status);
                Assert.Equal("1.8.0+", lamp.EmberVersion);
                Assert.Equal("2.7.0+0", lamp.ChipFirmwareVersion);
                Assert.Equal(TriacType.LeadingEdge, lamp.TriacSetting);
                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup");
                Assert.Equal(0xF0000000u, Uint32Value.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_SetTriacControl").Value).Value);
                Assert.Equal(2, standIn.Received.Count(c => c.Key == "kOpcodeType_ControlSetLampState"));
            });
        }

        // An X1 keypad takes its button names from its faceplate's factory settings, joins the group as its
        // organizational group and stores its controller's address.
        [Fact]
        public Task An_X1_keypad_provisioned_into_a_group_names_its_buttons_from_its_faceplate()
        {
            return WithInstallation(async (location, network, connection, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var keypad = new Keypad(location) { LongAddress = 0x00112233445566AAUL, SerialNumber = "2234567890" };
                standIn.Hold("kSetupCommandType_GetVersionInfo", Version(1, 8, 0));
                var names = new[] { "Open", "Close" }.Select(n => new ShortBlock2((byte)n.Length, Padded(n, 16))).ToArray();
                var profile = new DeviceProfile(0, new byte[10], 2, names.Concat(Enumerable.Range(0, 10).Select(i => new ShortBlock2(0, new byte[16]))).ToArray());
                standIn.Hold("kOpcodeType_GetFaceplateFactorySettings", new FaceplateEntry(0, profile).ToBytes());

                Assert.True(await Provision(location, connection, keypad, group));

                Assert.Same(group, keypad.OrganizationalGroup);
                Assert.Equal(new[] { "Open", "Close", "Scene 3", "Scene 4", "Scene 5" }, keypad.Buttons.OrderBy(b => b.BtnNum).Take(5).Select(b => b.Name));
                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_EventRuleEraseAll");
                var map = ShortArrayBlock.FromBytes(standIn.Received.Last(c => c.Key == "kOpcodeType_StoreZBMACs").Value);
                Assert.Equal(0x0011223344556677UL, AddressConverter.ToLongAddress(map.Records[0].Address.Value));
            });
        }

        // An X2 keypad takes its faceplate type, colour, buttons and their masks and names from its X2 factory settings;
        // its hardware interface's option bit gives it a dimmer in the group.
        [Fact]
        public Task An_X2_keypad_provisioned_into_a_group_takes_its_factory_faceplate_and_a_dimmer()
        {
            return WithInstallation(async (location, network, connection, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var keypad = new Keypad(location) { IsX2 = true, LongAddress = 0x00112233445566ABUL, SerialNumber = "3234567890" };
                standIn.Hold("kSetupCommandType_GetVersionInfo", Version(1, 8, 0));
                HoldX2Faceplate(standIn, 2, 6);
                standIn.Hold("kOpcodeType_GetHardwareInterfaceConfiguration", new HardwareInterfaceConfiguration(1, 1).ToBytes());

                Assert.True(await Provision(location, connection, keypad, group));

                Assert.Equal(eBeastKeyPadtype.Simple1, keypad.FaceplateType);
                Assert.Equal(7, keypad.X2Color);
                Assert.Equal(new[] { "Up", "Down" }, keypad.Buttons.OrderBy(b => b.BtnNum).Take(2).Select(b => b.Name));
                Assert.Equal(new uint[] { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15 }, keypad.Buttons.OrderBy(b => b.BtnNum).Select(b => b.ButtonMask));
                Assert.NotNull(keypad.Dimmer);
                Assert.Contains(keypad.Dimmer, group.Dimmers);
            });
        }

        // A discovered satellite is moved onto the network (its address requested, its network assigned); its attached
        // linears become its lamps, read from its linear report (the first) and channel by channel (the second), and join
        // the group.
        [Fact]
        public Task A_satellite_provisioned_into_a_group_takes_its_linears_into_it()
        {
            return WithInstallation(async (location, network, connection, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var satellite = new Satellite(location) { LongAddress = 0x00112233445566ACUL, SerialNumber = "4234567890", LogicalAddress = 9, Network = network };
                // The satellite and its linears run 1.7.0+rc34-b400f: its line check reads their line sense from RAM.
                standIn.Hold("kSetupCommandType_GetVersionInfo", Version(1, 7, 0, "rc34-b400f"));
                var ports = new InterfaceBlock { EndpointCount = 2 };
                for (int i = 0; i < 2; i++)
                    ports.Endpoints[i] = new DeviceDescriptor3(new InterfacePayload(EnumCodec.InterfaceType.kInterfaceType_ZigBee,
                        new ZigbeeAddress(EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong, new Eui64Value(Eui(0xB0UL + (ulong)i)))), EnumCodec.DeviceType.kDeviceType_Linear);
                standIn.Hold("kSetupCommandType_GetAttachedDevices", ports.ToBytes());
                var first = new DeviceInfo4(EnumCodec.DeviceType.kDeviceType_Bulb, Eui(0xB0), Padded("5234567890", 10), new FirmwareVersion2(1, 7, 0, Padded("rc34-b400f", 11)), 3,
                    new ChipVersionReport(new DeviceHardwareVersion(2, 5, 1, 0)));
                var report = new OpcodePacket(EnumCodec.OpcodeType.kOpcodeType_StartPropResponse,
                    new LinearInfoFragment(0, 1, new FirmwareVersion(1, 0, 0), new DeviceFamilyInfo(EnumCodec.DeviceFamilyType.kDeviceFamilyType_OblaniaStandAlone, first))).ToBytes();
                standIn.Hold("kOpcodeType_GetPublishingPropResponses", new LongDataBlock(0, 0, 0, 0, (ushort)report.Length, report.Concat(new byte[64 - report.Length]).ToArray()).ToBytes());
                standIn.Hold("kOpcodeType_ReadWriteMemory", new CountedBytesRecord(8, new byte[CountedBytesRecord.MaxDataLength]).ToBytes());
                standIn.Hold("kOpcodeType_GetLinearSerialNumber", new FixedByteBlock(Padded("6234567890", 10)).ToBytes(), new PortNumber(1).ToBytes());

                Assert.True(await Provision(location, connection, satellite, group));

                var linears = satellite.ProvisionedLamps.OrderBy(l => l.Channel).ToList();
                Assert.Equal(new[] { "5234567890", "6234567890" }, linears.Select(l => l.SerialNumber));
                Assert.Equal(new[] { 0x00000000000000B0UL, 0x00000000000000B1UL }, linears.Select(l => l.LongAddress));
                Assert.Equal("1.7.0+rc34-b400f", linears[0].EmberVersion);
                Assert.Equal("2.5.1+", linears[0].ChipFirmwareVersion);
                Assert.Equal(new[] { 0, 1 }, linears.Select(l => l.Channel));
                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup" && GroupOf(c.Value) == 0x4003);
                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_StartProp");
                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_SetAssignedNetwork");
                Assert.Equal(Device.DeviceStatus.Provisioned, satellite.Status);
            });
        }

        // The detail screen's replacement of a lamp: the new lamp, found by its serial on the network, its versions read,
        // takes the old lamp's triac, joins the old lamp's network and takes its emitters; the old lamp is retired.
        [Fact]
        public Task A_replaced_lamp_hands_its_triac_network_and_groups_to_its_replacement()
        {
            return OnInstallation(async (location, network, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var old = NewLamp(location, 0x0011223344556699UL, "1234567890");
                old.Network = network;
                old.IsProvisioned = true;
                old.TriacSetting = TriacType.LeadingEdge;
                group.AddEmitters(old.Emitters);
                HoldLampVersions(standIn);
                standIn.Hold("kSetupCommandType_GetDevicesOnCurrentNetwork", new DeviceRecord2(EnumCodec.DeviceType.kDeviceType_Bulb, Eui(0x001122334455669AUL),
                    Padded("1234567899", 10), new PacketHeader2(1, 8, 0, new byte[11]), 0, new AddressWrapper(new HardwareInfo(2, 7, 0, 0))).ToBytes());

                var replacement = (Lamp)await Replace(location, "1234567890", "1234567899");

                Assert.Equal(Device.DeviceStatus.DecommissionedHistoric, old.Status);
                Assert.Equal(Device.DeviceStatus.Provisioned, replacement.Status);
                Assert.Same(network, replacement.Network);
                Assert.Equal(TriacType.LeadingEdge, replacement.TriacSetting);
                Assert.Equal(new[] { replacement }, group.Lamps);
                Assert.Equal(0xF0000000u, Uint32Value.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_SetTriacControl").Value).Value);
                Assert.Contains(standIn.Received, c => c.Key == "kSetupCommandType_JoinDeviceToNetwork");
            });
        }

        // The detail screen's replacement of a colour lamp (a lamp on a satellite's channel): its satellite's lamps are
        // provisioned again, and the satellite's lamp on that channel, on the satellite's network, is the replacement
        // the replaced lamp's settings are published to.
        [Fact]
        public Task A_replaced_colour_lamp_is_the_satellites_lamp_on_its_channel()
        {
            return Oblania.Tests.Service.HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                var satellite = new Satellite(hub.Location) { SerialNumber = "4234567890", LongAddress = 0x00112233445566CCUL, LogicalAddress = 7, IsProvisioned = true };
                DeviceEntityHelper.AttachNewDevice(hub.Location, satellite, hub.Network);
                var lamp = new Lamp(hub.Location) { LampType = LampType.Color, Satellite = satellite, Channel = 2, SerialNumber = "5234567890", IsProvisioned = true, LogicalAddress = 9 };

                await Replace(hub.Location, "5234567890", "5234567899");

                Assert.Same(hub.Network, lamp.Network);
                Assert.Equal(2, lamp.Channel);
                Assert.Same(lamp, satellite.ProvisionedLamps.Single(l => l.Channel == 2));
            });
        }

        // An X2 keypad's replacement whose faceplate runs the old keypad's configuration joins its network and takes its
        // buttons, group and links.
        [Fact]
        public Task A_replaced_X2_keypad_hands_its_buttons_and_links_to_a_replacement_with_the_same_faceplate()
        {
            return OnInstallation(async (location, network, standIn) =>
            {
                var group = AddGroup(location, "Front", 0x4003);
                var old = new Keypad(location) { IsX2 = true, LongAddress = 0x00112233445566ABUL, SerialNumber = "3234567890", IsProvisioned = true, FaceplateType = eBeastKeyPadtype.Simple1 };
                DeviceEntityHelper.AttachNewDevice(location, old, network);
                old.MasterGroup = new MasterGroup(0, location);
                old.OrganizationalGroup = group;
                var linked = new Keypad(location) { IsX2 = true, IsProvisioned = true, PrimaryKeypadId = old.Id };
                standIn.Hold("kSetupCommandType_GetVersionInfo", Version(1, 8, 0));
                HoldX2Faceplate(standIn, 2, 6);
                standIn.Hold("kOpcodeType_GetHardwareInterfaceConfiguration", new HardwareInterfaceConfiguration(1, 0).ToBytes());
                // Discovery reports an X2 keypad as a control keypad whose flags mark it X2.
                standIn.Hold("kSetupCommandType_GetDevicesOnCurrentNetwork", new DeviceRecord2(EnumCodec.DeviceType.kDeviceType_DistributedController, Eui(0x00112233445566BBUL),
                    Padded("3234567899", 10), new PacketHeader2(1, 8, 0, new byte[11]), 0, new DurationRecord(0x40, 0)).ToBytes());

                var replacement = (Keypad)await Replace(location, "3234567890", "3234567899");

                Assert.True(replacement.IsX2);
                Assert.Equal(Device.DeviceStatus.DecommissionedHistoric, old.Status);
                Assert.Same(network, replacement.Network);
                Assert.Same(group, replacement.OrganizationalGroup);
                Assert.Null(old.OrganizationalGroup);
                Assert.Equal(replacement.Id, linked.PrimaryKeypadId);
                Assert.Equal(eBeastKeyPadtype.Simple1, replacement.FaceplateType);
                Assert.Equal(6, replacement.Buttons.Count());
            });
        }

        // A colour lamp's replacement (the detail screen's for a lamp on a satellite's channel: ProvisionFakeDevice of its
        // satellite, ResetSatellite): the satellite's lamps published again through the location collector.
        [Fact]
        public Task A_colour_lamp_replaced_through_its_satellite_has_the_satellites_lamps_published_again()
        {
            // The hub with its session (its data model's PAN, which the publish's hub sync keeps).
            return Oblania.Tests.Service.HubProvisioningTests.WithHub(async (connection, hub, standIn) =>
            {
                var location = hub.Location;
                location.CreateNewGroup();
                var group = AddGroup(location, "Front", 0x4003);
                var satellite = new Satellite(location) { LongAddress = 0x00112233445566ACUL, SerialNumber = "4234567890", IsProvisioned = true };
                DeviceEntityHelper.AttachNewDevice(location, satellite, hub.Network);
                var lamp = new Lamp(location) { LampType = LampType.Color, Satellite = satellite, Channel = 0, IsProvisioned = true, SerialNumber = "5234567890" };
                lamp.AddEmitter(new Emitter(location) { SubChannel = 0 });
                group.AddEmitters(lamp.Emitters);

                await Task.Run(() => connection.SystemController.ProvisionFakeDevice(satellite));

                // The lamp's settings, then the hubs' networks synced (the hub's PAN stored, its data model saved).
                var keys = standIn.Received.Select(c => c.Key).ToList();
                Assert.True(keys.IndexOf("kOpcodeType_SetEmergencyMode") >= 0 && keys.IndexOf("kOpcodeType_SetEmergencyMode") < keys.LastIndexOf("kOpcodeType_StoreHubPan"));
                Assert.Equal("kOpcodeType_SetGenericDiagnosticInfo", keys.Last());
            });
        }

        static Group AddGroup(Location location, string name, ushort address)
        {
            var group = new Group(location) { Name = name, LogicalAddress = address };
            location.RootGroup.AddSubGroup(group);
            return group;
        }

        static int GroupOf(byte[] body)
        {
            var set = new TriggerGroupSet();
            set.deserialize(body, 0);
            return set.ActiveMask;
        }

        static Lamp NewLamp(Location location, ulong address, string serial)
        {
            var lamp = new Lamp(location) { LampType = LampType.Par38, LongAddress = address, SerialNumber = serial };
            lamp.AddEmitter(new Emitter(location) { SubChannel = 0 });
            return lamp;
        }

        /// <summary>A lamp's stack version (1.8.0) and chip version (2.7.0): the lamp takes a leading-edge triac then.</summary>
        static void HoldLampVersions(DeviceStandIn standIn)
        {
            standIn.Hold("kSetupCommandType_GetVersionInfo", Version(1, 8, 0));
            standIn.Hold("kOpcodeType_GetChipInfo", new ChipInfoMessage(new Oblania.Generated.OblaniaEUI64(new byte[8]), new HardwareInfo(2, 7, 0, 0)).ToBytes());
        }

        /// <summary>An X2 faceplate's factory chunk (configuration 3, colour 7, two buttons) and its button names.</summary>
        static void HoldX2Faceplate(DeviceStandIn standIn, int configuration, ushort buttonCount)
        {
            var buttons = new ButtonBlock((EnumCodec.TX2FaceplateButtonConfiguration)configuration, 7, buttonCount,
                Enumerable.Range(0, (int)ButtonBlock.MaxButtons).Select(i => new RangeEntry((uint)(0x10 + i), (uint)(0x20 + i))).ToArray());
            var names = new LabelGroup(2, new[] { "Up", "Down", "", "", "" }.Select(n => new LabelEntry(0, (byte)n.Length, Padded(n, 32))).ToArray());
            foreach (var chunk in new[] { new StorageChunk(EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory, buttons),
                new StorageChunk(EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2FactoryButtonNames, names) })
                standIn.Hold("kOpcodeType_GetX2FaceplateFactorySettings", new ObjectChunk(chunk).ToBytes(), new FaceplateHeader(chunk.Chunk).ToBytes());
        }

        static byte[] Padded(string text, int length)
        {
            return System.Text.Encoding.ASCII.GetBytes(text).Concat(new byte[length]).Take(length).ToArray();
        }

        internal static Oblania.Generated.OblaniaEUI64 Eui(ulong address)
        {
            return new Oblania.Generated.OblaniaEUI64(Enumerable.Range(0, 8).Select(i => (byte)(address >> (56 - 8 * i))).ToArray());
        }

        /// <summary>A GetVersionInfo reply (010's WrapperRecord) naming the stack's version.</summary>
        internal static byte[] Version(ushort major, ushort minor, ushort patch, string build = "")
        {
            return new WrapperRecord(new DeviceEntry2(new PacketHeader2(major, minor, patch, Padded(build, 11)), 0, 0)).ToBytes();
        }

        /// <summary>
        /// The organization screen's ProvisionDevices step for one device (TryMoveDeviceAsync: its join to the target
        /// network, then its groups), the device listed as discovered and the group as the installation's tree lists
        /// it. The screen is the factory's; its Add Devices (StartNewDiscoveryCommand) makes the installation's one hub's
        /// network the target and runs a discovery on it.
        /// </summary>
        static async Task<bool> Provision(Location location, InstallationConnection connection, Device device, Group group)
        {
            Oblania.Tests.Service.HubProvisioningTests.Factory();
            var messenger = new Messenger();
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
            OrganizationViewModel organization = await factory.CreateOrganizationAsync(location, connection, store, null);
            bool discovered = false;
            organization.PropertyChanged += (s, e) => discovered |= e.PropertyName == nameof(OrganizationViewModel.ShowFinishProvisioningPopup) && organization.ShowFinishProvisioningPopup;
            organization.StartNewDiscoveryCommand.Execute(null);
            Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => discovered), "no discovery on the hub's network");
            await organization.UpdateDiscoveryListAsync(new[] { device });
            var item = organization.DiscoveryListVM.RootNode.Children.OfType<DeviceTreeItem>().Single(i => i.Device == device);
            var tree = new FilterableTreeViewModel();
            var groupItem = new GroupTreeItem(messenger, null, group, null, tree.RootNode);
            tree.RootNode.AddChild(groupItem);

            return await Task.Run(() => organization.TryMoveDeviceAsync(item, new[] { groupItem }));
        }

        /// <summary>
        /// The detail screen's replacement of one serial by another (ReplaceDeviceCommand, with the replaced device picked
        /// and the replacement's serial entered), to its end, on the screen the program opens for the installation; the
        /// replacement as the installation then holds it.
        /// </summary>
        static async Task<Device> Replace(Location location, string replaced, string replacement)
        {
            var detail = await Oblania.Tests.Service.HubProvisioningTests.OpenDetail(location);
            detail.DeviceToReplace = replaced;
            detail.ReplacementDevice = replacement;

            detail.ReplaceDeviceCommand.Execute(null);

            Assert.True(SpinWait.SpinUntil(() => detail.IsReplaceSuccessful, 120000));
            return location.ProvisionedDevices.SingleOrDefault(d => d.SerialNumber == replacement);
        }

        /// <summary>An installation with its groups and one provisioned hub, opened through its connection.</summary>
        internal static Task WithInstallation(Func<Location, Network, InstallationConnection, DeviceStandIn, Task> job)
        {
            return OnInstallation((location, network, standIn) =>
                Oblania.Tests.Service.HubProvisioningTests.Connected(location, connection => job(location, network, connection, standIn)));
        }

        /// <summary>An installation with its groups and one provisioned hub on the stand-in the program is pointed at.</summary>
        static Task OnInstallation(Func<Location, Network, DeviceStandIn, Task> job)
        {
            return Oblania.Tests.Service.HubProvisioningTests.OnStandIn((hub, standIn) =>
            {
                hub.Location.CreateNewGroup();
                return job(hub.Location, hub.Network, standIn);
            });
        }
    }
}
