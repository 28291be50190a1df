/*
 * Non-generic sync client contract with settable credentials, server URL and hub capabilities,
 * plus one batch update that accepts identifiable items of any type.
 */
using Oblania.Sync;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation;

internal interface ISyncService
{
    tlqtfpqyec UserCredentials { get; set; }

    string ServerUrl { get; set; }

    IHubCapabilities HubCapabilities { get; set; }

    Task UpdateItemsAsync(
        IEnumerable<IIdentifiable> objs,
        CancellationToken cancellationToken);

    bool IsRemoteConnection { get; }

    Endpoint RemoteEndpointType { get; }
}
