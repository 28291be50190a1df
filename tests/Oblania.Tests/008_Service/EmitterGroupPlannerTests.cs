using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class EmitterGroupPlannerTests
    {
        [Fact]
        public async Task A_groups_default_state_is_published_to_its_device_as_one_group_setting()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) };
                await controller.ConnectAsync();
                var location = new Location();
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 5 };
                var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3 };
                var emitters = new[] { 0, 1, 2 }.Select(sub => new Emitter(location) { SubChannel = sub, DefaultIntensity = 40 }).ToList();
                emitters.ForEach(lamp.AddEmitter);
                var group = new Group(location) { LogicalAddress = 0x4001 };
                group.AddEmitters(emitters.Take(2));

                // The planner is internal to the program (PublishingExtensions.CreateGroupDefaultStateMessages calls it).
                var planner = typeof(CommandPublisher).Assembly.GetType("EmitterGroupPlanner");
                var publisher = (CommandPublisher)planner.GetMethod("PlanFromGroup").Invoke(null, new object[] { group });
                var failures = await publisher.DoPublishAsync(controller, new HashSet<Device> { satellite });

                Assert.Empty(failures);
                byte[] body = Assert.Single(standIn.Received, c => c.Key == "kOpcodeType_SetDefaultSettingsOpts").Value;
                PublishHeader setting = PublishHeader.FromBytes(body);
                Assert.Equal(0x4001, setting.Identifier);
                Assert.Equal((byte)ServiceInterface.AddressMode.Group, setting.Priority);
                Assert.Equal(DeviceExtensions.ToIntensity(40).Level, setting.Details.Payload.Id);
                controller.Dispose();
            }
        }
    }
}
