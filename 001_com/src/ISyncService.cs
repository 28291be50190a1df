/*
 * Typed sync client contract that adds per-item operations for a single item type T to the
 * non-generic one. Listing has two overloads, one of which takes a resource string. Every other
 * operation acts on one item, and each is asynchronous and cancellable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface ISyncService<T> : ISyncService
{
    Task<IEnumerable<T>> SyncItemsAsync(
        CancellationToken cancellationToken);

    Task<IEnumerable<T>> SyncItemsAsync(
        string resource,
        CancellationToken cancellationToken);

    Task DeleteItemAsync(
        T obj,
        CancellationToken cancellationToken);

    Task UpdateItemAsync(
        T obj,
        CancellationToken cancellationToken);

    Task RefreshItemAsync(
        T obj,
        CancellationToken cancellationToken);

    /// <summary>
    /// The timeout is a ushort, so it cannot exceed 65535 seconds.
    /// </summary>
    Task IdentifyAsync(
        T obj,
        ushort timeoutInSeconds,
        CancellationToken cancellationToken);

    Task UnidentifyAsync(
        T obj,
        CancellationToken cancellationToken);

    Task ActivateAsync(
        T obj,
        CancellationToken cancellationToken);

    Task DeactivateAsync(
        T obj,
        CancellationToken cancellationToken);
}
