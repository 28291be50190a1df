using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Tests.Service;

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
    }
}
