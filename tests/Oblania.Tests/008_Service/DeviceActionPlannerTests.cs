using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class DeviceActionPlannerTests
    {
        [Fact]
        public async Task A_lamps_restore_setting_reaches_it_as_its_startup_configuration_and_a_hub_always_restores()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var lamp = new Lamp(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5, RestoreState = false };
                var hub = new SatelliteCloud(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 6 };
                var devices = new HashSet<Device> { lamp, hub };

                // 007's restore-state screen publishes DeviceSetFactory.Convert (internal to the program).
                var factory = typeof(CommandPublisher).Assembly.GetType("DeviceSetFactory");
                var set = (CommandPublisher)factory.GetMethod("Convert").Invoke(null, new object[] { devices });
                set.FlushQueued();
                var failures = await set.DoPublishAsync(controller, devices);

                Assert.Empty(failures);
                var configs = standIn.Received.Where(c => c.Key == "kOpcodeType_ConfigStartup").Select(c => StartupRecord2.FromBytes(c.Value).Config).ToList();
                Assert.Equal(new[] { EnumCodec.TStartupConfig.kStartupConfig_off, EnumCodec.TStartupConfig.kStartupConfig_on }, configs.OrderBy(c => c).ToArray());
                controller.Dispose();
            }
        }
    }
}
