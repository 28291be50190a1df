/*
 * Declares the contracts the cloud repositories build on: a hub client holding connection settings
 * and a bulk update, a per-type item repository adding sync, update, delete and device commands,
 * and the set of optional hub feature flags.
 */
using Oblania.Sync;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using com.oblania.API.Implementation;

interface IHubClient
{
    UserCredentials2 UserCredentials { get; set; }
    string ServerUrl { get; set; }
    IHubCapabilities HubCapabilities { get; set; }
    Task UpdateItemsAsync(IEnumerable<IIdentifiable> objs, CancellationToken token);
    bool IsRemoteConnection { get; }
    Endpoint RemoteEndpointType { get; }
}

interface IItemRepository<T> : IHubClient
{
    Task<IEnumerable<T>> SyncItemsAsync(CancellationToken token);
    Task<IEnumerable<T>> SyncItemsAsync(string resource, CancellationToken token);

    Task DeleteItemAsync(T obj, CancellationToken token);
    Task UpdateItemAsync(T obj, CancellationToken token);

    Task RefreshItemAsync(T obj, CancellationToken token);
    /// <summary>
    /// The timeout is a ushort, so callers can pass only 0 to 65535.
    /// </summary>
    Task IdentifyAsync(T obj, ushort timeout, CancellationToken token);
    Task UnidentifyAsync(T obj, CancellationToken token);
    Task ActivateAsync(T obj, CancellationToken token);
    Task DeactivateAsync(T obj, CancellationToken token);
}

/// <summary>
/// DefaultHubCapabilities implements this with every flag returning false.
/// </summary>
interface IHubCapabilities
{
    bool SupportsCompressedBody { get; }
    bool SupportsMultiPut { get; }
    bool SupportsV2Observers { get; }
}
