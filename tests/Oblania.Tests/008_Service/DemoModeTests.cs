using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class DemoModeTests
    {
        [Fact]
        public async Task Demo_mode_addresses_the_group_devices_maps_them_on_the_satellite_and_rebuilds_the_group()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
                var bulb = new Lamp(location) { LampType = LampType.Dimmable, LongAddress = 0x0102030405060708UL, LogicalAddress = 7 };
                var tunable = new Lamp(location) { LampType = LampType.Tunable, Satellite = satellite, Channel = 2, LongAddress = 0x1112131415161718UL, LogicalAddress = 8 };
                var bulbEmitter = new Emitter(location);
                var tunableEmitter = new Emitter(location) { SubChannel = 1 };
                bulb.AddEmitter(bulbEmitter);
                tunable.AddEmitter(tunableEmitter);
                var group = new Group(location) { LogicalAddress = 0x4002 };
                group.AddEmitters(new[] { bulbEmitter, tunableEmitter });

                // Nothing outside 008 constructs the configurator (it is internal).
                var policy = (IAccessPolicy)Activator.CreateInstance(typeof(IAccessPolicy).Assembly.GetType("DemoModeConfigurator"), true);
                bool ok = policy.IsDeviceAllowed(controller, new[] { group }, new[] { satellite }, new Keypad[0]);

                Assert.True(ok);
                var received = standIn.Received;
                Assert.Equal(2, received.Count(c => c.Key == "kSetupCommandType_SetLogical"));
                var macs = ShortArrayBlock.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_StoreZBMACs").Value);
                Assert.Equal(new ushort[] { 7, 8 }, macs.ShortValues.Take(macs.ItemCount).ToArray());
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, macs.Records[0].Address.value);
                Assert.Equal(2, received.Count(c => c.Key == "kOpcodeType_ResetGroups"));
                Assert.Single(received, c => c.Key == "kOpcodeType_ResetAllGroupCommissioningData");
                // The tunable emitter joins through its satellite as a local address, then by channel.
                var set = new TriggerGroupSet();
                set.deserialize(Assert.Single(received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup").Value, 0);
                Assert.Equal(0x4002, set.ActiveMask);
                Assert.Equal(2, set.Groups[0].Port);
                Assert.Equal(1, set.Groups[0].Channel);
                Assert.Equal(2, received.Count(c => c.Key == "kOpcodeType_AddToGroup"));
                controller.Dispose();
            }
        }

        [Fact]
        public async Task The_address_map_goes_to_a_satellite_five_devices_a_record()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
                var group = new Group(location) { LogicalAddress = 0x4003 };
                for (ushort i = 0; i < 6; i++)
                {
                    var lamp = new Lamp(location) { LampType = LampType.Dimmable, LongAddress = 0x100UL + i, LogicalAddress = (ushort)(10 + i) };
                    var emitter = new Emitter(location);
                    lamp.AddEmitter(emitter);
                    group.AddEmitter(emitter);
                }

                var policy = (IAccessPolicy)Activator.CreateInstance(typeof(IAccessPolicy).Assembly.GetType("DemoModeConfigurator"), true);
                Assert.True(policy.IsDeviceInGroups(controller, null, new[] { group }, new[] { satellite }, new Keypad[0]));

                var records = standIn.Received.Where(c => c.Key == "kOpcodeType_StoreZBMACs").Select(c => ShortArrayBlock.FromBytes(c.Value)).ToList();
                Assert.Equal(new[] { 5, 1 }, records.Select(r => (int)r.ItemCount).ToArray());
                Assert.Equal(new ushort[] { 10, 11, 12, 13, 14, 15 }, records.SelectMany(r => r.ShortValues.Take(r.ItemCount)).ToArray());
                controller.Dispose();
            }
        }
    }
}
