using System;
using System.Reflection;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Tests.Service;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests
{
    /// <summary>
    /// An installation's connection (InstallationConnection, whose services are 008's CloudController's over its hub
    /// registry, CloudHub) to a hub on the device stand-in, as the program's factory makes it and opens it: the
    /// LocalHubHost setting points the program at the stand-in for the whole job, so the hub's own connect
    /// (CloudHub.AddControllerAsync) opens its links and session on the stand-in's plain port.
    /// </summary>
    internal static class HubLinks
    {
        /// <summary>A location with one provisioned hub ("2A") and its network, opened through its connection.</summary>
        internal static Task WithHub(Func<Location, Network, InstallationConnection, DeviceStandIn, Task> job)
        {
            return HubProvisioningTests.WithHub((connection, hub, standIn) => job(hub.Location, hub.Network, connection, standIn));
        }

        /// <summary>
        /// The lamp screen's and the location publish's installations: the connection opens the installation, then the
        /// hub's registry entry is given links on the stand-in's plain port, addressed as the hub's own connect
        /// (CloudHub.AddControllerAsync) addresses them.
        /// </summary>
        internal static async Task<InstallationConnection> Connect(DeviceStandIn standIn, Location location, SatelliteCloud hub)
        {
            var connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
            await Assert.ThrowsAsync<ProvisioningException>(() => connection.ConnectAsync(location, 15, false));
            typeof(CloudHub).GetMethod("AddOrUpdateEntry", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(connection.Registry, new object[] { hub, await Link(standIn, hub, false), await Link(standIn, hub, true), null });
            return connection;
        }

        static async Task<PanController> Link(DeviceStandIn standIn, SatelliteCloud hub, bool local)
        {
            var controller = new PanController(new LocalSettings("127.0.0.1", new byte[16]) { Port = standIn.Port, IsReachable = true }) { Name = (local ? "Local for " : "Remote for ") + hub.SerialNumber };
            await controller.ConnectAsync();
            controller.LongAddress = hub.LongAddress;
            if (local)
                controller.SetAddress(new DeviceAddress(hub.LogicalAddress, 0UL), hub.LogicalAddress, EnumCodec.InterfaceType.Ketranet);
            else
                controller.SetAddress(DeviceExtensions.ToDeviceParams(hub));
            return controller;
        }
    }
}
