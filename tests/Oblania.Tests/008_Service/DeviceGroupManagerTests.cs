using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// 008's lamp groups (DeviceGroupManager) as a device's provisioning into its groups reaches them through the
    /// installation's connection (AddDeviceToGroupsAsync), on a hub on the device stand-in (HubLinks).
    /// </summary>
    public class DeviceGroupManagerTests
    {
        [Fact]
        public Task A_satellite_lamp_joins_a_group_through_its_satellite_with_each_emitter_in_sub_channel_order()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = network };
                var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3, IsProvisioned = true, Network = network };
                foreach (int sub in new[] { 2, 0, 1 })
                    lamp.AddEmitter(new Emitter(location) { SubChannel = sub });
                var group = new Group(location) { LogicalAddress = 0x4001 };

                await connection.AddDeviceToGroupsAsync(lamp, new[] { group });

                byte[] body = Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_AddLocalAddressesToGroup").Value;
                var set = new TriggerGroupSet();
                set.deserialize(body, 0);
                Assert.Equal(0x4001, set.ActiveMask);
                Assert.Equal(new ushort[] { 0, 1, 2 }, set.Groups.Take(set.GroupCount).Select(e => e.Channel).ToArray());
                Assert.All(set.Groups.Take(set.GroupCount), e => Assert.Equal(3, e.Port));
            });
        }
    }
}
