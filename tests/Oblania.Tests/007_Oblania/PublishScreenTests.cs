using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Publish;
using Oblania.Tests.Service;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The publish screen (PublishViewModel), made by the program's factory over the installation's connection: a
    /// publish in which one hub can't be reached lists that hub alone for retry; Ignore reports the failure passed over
    /// with the listed hub; Retry All publishes the listed hub again and, once it is reached, empties the list and
    /// reports success. The hubs are device stand-ins: hub "2A" answers the first publish, hub "2B" only the retry.
    /// </summary>
    public class PublishScreenTests
    {
        [Fact]
        public async Task A_publish_with_one_failing_hub_lists_it_for_retry_and_Ignore_and_Retry_All_act_on_it()
        {
            var location = new Location { Title = "Publish screen", Type = InstallationTypes.SatelliteCloudInstallation };
            var hall = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, Status = Device.DeviceStatus.Provisioned, LogicalAddress = 1, LongAddress = 0x0011223344556677UL };
            var yard = new SatelliteCloud { Name = "Yard", SerialNumber = "2B", IsProvisioned = true, Status = Device.DeviceStatus.Provisioned, LogicalAddress = 2, LongAddress = 0x0011223344556678UL };
            DeviceEntityHelper.AttachNewDevice(location, hall);
            DeviceEntityHelper.AttachNewDevice(location, yard);
            hall.Network = new Network(location) { ParentDeviceId = hall.Id, Channel = "15", PanId = "4660", ExtendedPanId = "0102030405060708" };
            yard.Network = new Network(location) { ParentDeviceId = yard.Id, Channel = "20", PanId = "4661", ExtendedPanId = "0102030405060709" };
            IDialogService2 factory = HubProvisioningTests.Factory();
            var store = SimpleIoc.Default.GetInstance<IPersistenceService>();
            InstallationConnection connection = null;
            PublishViewModel screen = null;
            var reports = new List<DeviceBinding>();
            using (DeviceStandIn standIn = new DeviceStandIn(0, "2A"))
            {
                standIn.Start();
                await HubProvisioningTests.PointedAt(standIn, async () =>
                {
                    connection = (InstallationConnection)factory.CreateConnection(null);
                    await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
                    screen = await factory.CreatePublishViewModelAsync(location, connection, store);
                    // The screen reports from the publish's own thread.
                    screen.StatusChanged += binding => { lock (reports) reports.Add(binding); };
                    screen.BeginPublish();

                    await screen.PublishDevicesAsync(new CommandPublisher(), new HashSet<Device> { hall, yard }, false, false, false, false, null, false);
                });
            }

            var row = (PublishRetryTreeItem)Assert.Single(screen.RetryListVM.RootNode.Children);
            Assert.Same(yard, row.Device);
            Assert.Equal("Hub not available", row.PublishError);
            Assert.True(screen.IsShowingError);
            Assert.Contains("PublishFailure: Error(s) occurred during publishing", Events(store, location));
            Assert.Empty(reports);

            screen.IgnoreCommand.Execute(null);
            Assert.Equal(PublishStatus.Ignored, reports.Last().Status);
            Assert.Equal(new[] { yard }, reports.Last().Devices);

            using (DeviceStandIn standIn = new DeviceStandIn(0, "2B"))
            {
                standIn.Start();
                await HubProvisioningTests.PointedAt(standIn, () =>
                {
                    screen.RetryAllCommand.Execute(null);
                    Assert.True(SpinWait.SpinUntil(() => { lock (reports) return reports.Last().Status == PublishStatus.Success; }, 120000));
                    // The listed hub's data went to it.
                    Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_StoreHubPan");
                    return Task.FromResult(0);
                });
            }
            Assert.Empty(screen.RetryListVM.RootNode.Children);
            Assert.Equal(PublishStatus.Success, reports.Last().Status);
            Assert.Contains("DevicePublish: Publish Succeeded", Events(store, location));
            connection.Dispose();
        }

        static IEnumerable<string> Events(IPersistenceService store, Location location)
        {
            return store.LoadAllEventsAsync().Result.Select(r => r.Item).Where(e => e.LocationId == location.Id).Select(e => e.EventType + ": " + e.EventData);
        }
    }
}
