using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class DeviceGroupManagerTests
    {
        [Fact]
        public async Task A_satellite_lamp_joins_a_group_through_its_satellite_with_each_emitter_in_sub_channel_order()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
                var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3 };
                foreach (int sub in new[] { 2, 0, 1 })
                    lamp.AddEmitter(new Emitter(location) { SubChannel = sub });
                var group = new Group(location) { LogicalAddress = 0x4001 };

                // Nothing outside 008 constructs the manager (its constructor is internal).
                var manager = (DeviceGroupManager)Activator.CreateInstance(typeof(DeviceGroupManager), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { new LightingScope(controller, new Network(location)) }, null);
                await manager.SetLampGroup(lamp, group);

                byte[] body = Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup").Value;
                var set = new TriggerGroupSet();
                set.deserialize(body, 0);
                Assert.Equal(0x4001, set.ActiveMask);
                Assert.Equal(new ushort[] { 0, 1, 2 }, set.Groups.Take(set.GroupCount).Select(e => e.Channel).ToArray());
                Assert.All(set.Groups.Take(set.GroupCount), e => Assert.Equal(3, e.Port));
                controller.Dispose();
            }
        }
    }
}
