using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// 007's publish units (DeviceSetFactory, internal to the program) published to the device stand-in.
    /// </summary>
    public class DeviceSetFactoryTests
    {
        internal static async Task<List<KeyValuePair<string, byte[]>>> PublishAsync(string builder, HashSet<Device> devices, params object[] arguments)
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var factory = typeof(CommandPublisher).Assembly.GetType("DeviceSetFactory");
                object[] args = arguments.Length == 0 ? new object[] { devices } : arguments;
                var set = (CommandPublisher)factory.GetMethod(builder, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
                set.FlushQueued();
                var failures = await set.DoPublishAsync(controller, devices);
                Assert.Empty(failures);
                controller.Dispose();
                return standIn.Received;
            }
        }

        [Fact]
        public async Task A_lamps_restore_setting_reaches_it_as_its_startup_configuration_and_a_hub_always_restores()
        {
            var location = new Location();
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, RestoreState = false };
            var hub = new SatelliteCloud(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 6 };

            var received = await PublishAsync("Convert", new HashSet<Device> { lamp, hub });

            var configs = received.Where(c => c.Key == "kOpcodeType_ConfigStartup").Select(c => StartupRecord2.FromBytes(c.Value).Config).ToList();
            Assert.Equal(new[] { EnumCodec.TStartupConfig.kStartupConfig_off, EnumCodec.TStartupConfig.kStartupConfig_on }, configs.OrderBy(c => c).ToArray());
        }

        [Fact]
        public async Task The_communication_check_sets_each_lamp_on_at_full_brightness_in_the_default_white()
        {
            var location = new Location();
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };

            var received = await PublishAsync("FromDevices", new HashSet<Device> { lamp });

            LampStateRequest state = LampStateRequest.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_ControlSetLampState").Value);
            Assert.Equal(ushort.MaxValue, state.Target.Payload.Id);
            Coordinates white = DeviceExtensions.CreateChromaticity(ColorSettings.PointDefaults.SpatialCoordinates.X, ColorSettings.PointDefaults.SpatialCoordinates.Y);
            Assert.Equal(new[] { white.X, white.Y }, new[] { state.Target.Header.Minimum, state.Target.Header.Maximum });
            Assert.Equal(DeviceExtensions.ToWhiteSpectrumFromInt(75).Value, state.Target.Footer.Count);
            Assert.Equal(EnumCodec.SetLampStateOptions.All, state.Options);
            Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOn, state.Target.Checksum.State);
        }

        [Fact]
        public async Task A_satellite_lamp_joining_a_group_reaches_its_satellite_as_the_groups_local_addresses()
        {
            var location = new Location();
            var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
            var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3 };
            var emitters = new[] { 0, 1 }.Select(sub => new Emitter(location) { SubChannel = sub }).ToList();
            emitters.ForEach(lamp.AddEmitter);
            var group = new Group(location) { LogicalAddress = 0x4002 };

            var received = await PublishAsync("ForGroups", new HashSet<Device> { satellite }, lamp, new[] { group }, true);

            TriggerGroupSet membership = TriggerGroupSet.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup").Value);
            Assert.Equal(0x4002, membership.ActiveMask);
            Assert.Equal(new[] { 0, 1 }, membership.Groups.Take(membership.GroupCount).Select(r => (int)r.Channel).OrderBy(c => c).ToArray());
        }

        [Fact]
        public async Task Triac_modes_reach_a_lamp_as_its_own_and_a_satellite_for_its_lamps_channel()
        {
            var location = new Location();
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, TriacSetting = TriacType.ReversePhase };
            var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 6 };
            var satelliteLamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 2, TriacSetting = TriacType.ForwardPhase };

            var received = await PublishAsync("ConvertLamps", new HashSet<Device> { lamp, satellite });

            var modes = received.Where(c => c.Key == "kOpcodeType_SetTriacControl").Select(c => (TriacType)Uint32Value.FromBytes(c.Value).Value).ToList();
            Assert.Equal(new[] { TriacType.ForwardPhase, TriacType.ReversePhase }, modes.OrderBy(m => m).ToArray());
        }

        [Fact]
        public async Task An_emergency_lamp_is_configured_for_the_emergency_broadcast()
        {
            var location = new Location();
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, EmergencyLamp = true };

            var received = await PublishAsync("LightCommand", new HashSet<Device> { lamp }, new HashSet<Device> { lamp }, false);

            EmergencyConfigRecord config = EmergencyConfigRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetEmergencyMode").Value);
            Assert.Equal(EnumCodec.TEmergencyCfg.kEmergencyCfg_broadcast, config.Config);
        }

        [Fact]
        public async Task Deprovisioning_resets_each_device_but_a_hub()
        {
            var location = new Location();
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
            var hub = new SatelliteCloud(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 6 };

            var received = await PublishAsync("CreateForDeprovision", new HashSet<Device> { lamp, hub });

            Assert.Single(received, c => c.Key == "kOpcodeType_ResetDeviceState");
        }

        // Where every device streams DMX (firmware 1.10A on), the satellite streams its input to the targets: its mapper
        // places each new DMX slot in the next byte of the 55-byte packets (8 bit one slot a channel, 16 bit two), the
        // satellite gets each fixture's slots and places, each target lamp the places it reads.
        [Fact]
        public async Task A_satellite_streaming_its_DMX_input_places_each_fixtures_slots_in_the_packets()
        {
            // The location, its network, its group and the satellite's DMX input master group made as the program makes them.
            var location = new Location();
            location.CreateNewGroup();
            var network = new Network(location);
            var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, IsProvisioned = true, Network = network, EmberVersion = "2.0.0+0", ImxVersion = "2.0.0+0" };
            var lamp = new Lamp(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 6, IsProvisioned = true, Network = network, EmberVersion = "2.0.0+0" };
            var emitter = new Emitter(location) { SubChannel = 0 };
            lamp.AddEmitter(emitter);
            Group group = location.CreateNewGroup();
            location.RootGroup.AddSubGroup(group);
            group.AddEmitters(new[] { emitter });
            satellite.DMXInputMasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
            new DmxTrigger(location) { Satellite = satellite, Target = group, StartChannel = 10, Profile = (int)Oblania.Controller.Helpers.DmxFixtureTypes.rgb16bit };
            new DmxTrigger(location) { Satellite = satellite, Target = group, StartChannel = 1, Profile = (int)Oblania.Controller.Helpers.DmxFixtureTypes.rgb8bit };

            var received = await PublishAsync("Create", new HashSet<Device> { satellite, lamp }, location);

            var streams = received.Where(c => c.Key == "kOpcodeType_SetupDMXForController").Select(c => ChannelTable2.FromBytes(c.Value)).ToList();
            Assert.Equal(new ushort[] { 1, 2, 3 }, streams[0].Routes.Take(streams[0].Count).ToArray());
            Assert.Equal(new ushort[] { 10, 11, 12, 13, 14, 15 }, streams[1].Routes.Take(streams[1].Count).ToArray());
            Assert.Equal(new[] { 3, 4, 5, 6, 7, 8 }, streams[1].Slots.Take(6).Select(slot => (int)slot.Second).ToArray());
            Assert.All(streams[1].Slots.Take(6), slot => Assert.Equal(1, slot.First));
            var setups = received.Where(c => c.Key == "kOpcodeType_SetupDMXForLamp").Select(c => SetupDmxCommand.FromBytes(c.Value).AddPayload).ToList();
            Assert.Equal(new[] { EnumCodec.DmxBitSize.kDMX_8bit, EnumCodec.DmxBitSize.kDMX_16bit }, setups.Select(setup => setup.Header.BitSize).ToArray());
            Assert.Equal(6, setups[1].EntryCount);
        }

        // A satellite's analog input master group of a group that holds no lamp but a dimmer is not the satellite's
        // alone, so its inputs keep the low-confidence guard (30 each) instead of ignoring low confidence (0).
        [Fact]
        public async Task An_analog_input_master_group_of_a_dimmer_keeps_the_satellites_low_confidence_guard()
        {
            var location = new Location();
            location.CreateNewGroup();
            var network = new Network(location);
            var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, IsProvisioned = true, Network = network, EmberVersion = "2.0.0+0", ImxVersion = "2.0.0+0" };
            Group group = location.CreateNewGroup();
            location.RootGroup.AddSubGroup(group);
            group.AddDimmer(new Dimmer(location, "Porch", 1) { Device = satellite });
            satellite.AnalogInputMasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
            new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, IoDirection = eIoDirection.Input,
                AnalogProfile = Oblania.Controller.Controller.AnalogProfile.Dim, Targets = new[] { group } };

            var received = await PublishAsync("Create", new HashSet<Device> { satellite }, location);

            WordQuad confidence = WordQuad.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetAnalogInputConfidence").Value);
            Assert.Equal(new ushort[] { 30, 30, 30, 30 }, confidence.Words);
        }

        // The location publish first gives the master groups their addresses: master groups of the same groups share
        // one (in either order), a master group of fewer groups gets its own, one of no groups keeps the local-only 1024.
        [Fact]
        public void A_location_publish_gives_master_groups_of_the_same_groups_one_address()
        {
            var location = new Location();
            location.CreateNewGroup();
            Group[] groups = { location.CreateNewGroup(), location.CreateNewGroup() };
            MasterGroup both = new MasterGroup(location), reversed = new MasterGroup(location), one = new MasterGroup(location), none = new MasterGroup(location);
            both.AddTargets(groups);
            reversed.AddTargets(groups.Reverse());
            one.AddTarget(groups[0]);

            typeof(CommandPublisher).Assembly.GetType("DeviceSetFactory").GetMethod("Create", new[] { typeof(Location) }).Invoke(null, new object[] { location });

            Assert.Equal(both.LogicalAddress, reversed.LogicalAddress);
            Assert.NotEqual(both.LogicalAddress, one.LogicalAddress);
            Assert.Equal(1024, none.LogicalAddress);
            Assert.Equal(5, location.Groups.Select(g => (int)g.LogicalAddress).Concat(new[] { both, one }.Select(m => (int)m.LogicalAddress)).Distinct().Count());
        }
    }
}
