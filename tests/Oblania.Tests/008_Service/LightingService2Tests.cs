using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// 008's lamp service (LightingService2) as the installation's connection hands it to the screens (CommandService),
    /// over the connection's hub registry: a hub on the device stand-in (HubLinks) whose network holds the lamps.
    /// </summary>
    public class LightingService2Tests
    {
        [Fact]
        public async Task A_lamps_content_reaches_it_as_one_lamp_state_with_every_part_and_the_flags_the_service_asks()
        {
            await HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, Network = network };
                var content = new LightContent { XValue = 0.4, YValue = 0.35, Intensity = 50, WhiteSpectrum = 20, IsOn = true };

                await connection.CommandService.SetDeviceContentAsync(lamp, content);

                var setting = LampStateRequest.FromBytes(Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_ControlSetLampState").Value);
                Assert.Equal(EnumCodec.SetLampStateOptions.All | EnumCodec.SetLampStateOptions.OfflineState | EnumCodec.SetLampStateOptions.OnlineState
                    | EnumCodec.SetLampStateOptions.MasterState | EnumCodec.SetLampStateOptions.BacklightState, setting.Options);
                Assert.Equal(DeviceExtensions.ToIntensity(50).Level, setting.Target.Payload.Id);
                Assert.Equal(DeviceExtensions.CreateChromaticity(0.4, 0.35).X, setting.Target.Header.Minimum);
            });
        }

        [Fact]
        public async Task Default_white_sets_the_master_brightness_before_the_lamp_state_and_reports_no_failure()
        {
            await HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, Network = network };
                int before = standIn.Received.Count;

                var failures = await connection.CommandService.ApplyToLampsAsync(new[] { lamp });

                Assert.Empty(failures);
                // The lamp's hub is checked (its heartbeat) first.
                var received = standIn.Received.Skip(before).ToList();
                Assert.Equal(new[] { "kOpcodeType_NoOp", "kOpcodeType_ControlSetMasterBrightness", "kOpcodeType_ControlSetLampState" }, received.Select(c => c.Key).ToList());
                var master = new NestedStatePayload();
                master.deserialize(received[1].Value, 0);
                Assert.Equal(65535, master.Configuration.Identity.Id);
                Assert.Equal(EnumCodec.SetMasterOptions.kSetMasterOptions_Apply, master.Configuration.Options);
            });
        }

        [Fact]
        public async Task A_groups_content_reaches_the_device_as_a_groupcast_lamp_state_naming_the_group()
        {
            await HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var group = new Group(location) { Name = "Lobby", LogicalAddress = 0x0123 };
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, Network = network, IsProvisioned = true };
                lamp.AddEmitter(new Emitter(location));
                group.AddEmitters(lamp.Emitters);
                int before = standIn.Received.Count;

                await connection.CommandService.SetGroupContentAsync(group, new LightContent { XValue = 0.4, YValue = 0.35, Intensity = 50, IsOn = false });

                var setting = LampStateRequest.FromBytes(Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_ControlSetLampState").Value);
                Assert.Equal(DeviceExtensions.ToIntensity(0).Level, setting.Target.Payload.Id);
                var route = Assert.Single(standIn.Routes.Skip(before));
                Assert.Equal(EnumCodec.MessageType.kMessageType_Groupcast, route.Key);
                var header = DualWordPayload.Parse(route.Value);
                Assert.Equal(0xFFFF, header.FirstWord);
                Assert.Equal(0x0123, header.SecondWord);
            });
        }

        [Fact]
        public async Task Light_content_for_every_device_goes_out_as_one_broadcast_lamp_state()
        {
            await HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                int before = standIn.Received.Count;

                await connection.CommandService.SetLightContentAsync(new LightContent { XValue = 0.4, YValue = 0.35, Intensity = 80, IsOn = true }, null, false, 0, 0, false);

                var setting = LampStateRequest.FromBytes(Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_ControlSetLampState").Value);
                Assert.False(setting.Options.HasFlag(EnumCodec.SetLampStateOptions.BacklightState));
                var route = Assert.Single(standIn.Routes.Skip(before));
                Assert.Equal(EnumCodec.MessageType.kMessageType_Broadcast, route.Key);
                Assert.Equal(0xFFFF, WordPayload.Parse(route.Value).Word);
            });
        }

        [Fact]
        public async Task The_lamp_control_reaches_a_group_through_the_hubs_whose_network_holds_its_lamps_only()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var location = new Location();
                var hall = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
                var roof = new SatelliteCloud { Name = "Roof", SerialNumber = "2B", IsProvisioned = true };
                Oblania.Data.Services.DeviceEntityHelper.AttachNewDevice(location, hall, new Network(location) { ParentDevice = hall });
                Oblania.Data.Services.DeviceEntityHelper.AttachNewDevice(location, roof, new Network(location) { ParentDevice = roof });
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, IsProvisioned = true };
                var emitter = new Emitter(location);
                lamp.AddEmitter(emitter);
                Oblania.Data.Services.DeviceEntityHelper.AttachNewDevice(location, lamp, hall.Network);
                var group = new Group(location) { LogicalAddress = 0x4002 };
                group.AddEmitters(new[] { emitter });

                // The registry the installation's connection opens is the lamp control's ILightingService.
                var connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
                await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
                using (connection)
                {
                    ILightingService lighting = connection.Registry;

                    Assert.Equal(2, lighting.Count());
                    var gateway = Assert.Single(lighting.FindForGroup(group));
                    Assert.Same(lighting[lamp], gateway);
                    Assert.Equal(new[] { gateway }, lighting[group]);
                    Assert.Empty(lighting.FindForGroup(new Group(location) { LogicalAddress = 0x4003 }));
                }
            }
        }
    }
}
