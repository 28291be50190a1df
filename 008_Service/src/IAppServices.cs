/*
 * Gathers the publishing, permission, remote, mapping, sync, membership and state services behind
 * one interface. It also carries project opening, online switching, address updates, record
 * attachment, publisher queries, start and stop, and the connection endpoint and status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data;

public interface IAppServices
{
    IPublisherService Publisher { get; }

    IPermissionManager Permissions { get; }

    IRemoteOperations Remote { get; }

    IFieldMapper Mapper { get; }

    ISyncEngine Sync { get; }

    IMembershipService Membership { get; }

    IStateTracker State { get; }

    IEnumerable<ChannelEntity> Modules { get; }

    /// <summary>
    /// When callers leave them out, timeout is 15 and force is false.
    /// </summary>
    Task OpenProject(Project project, int timeout = 15, bool force = false);

    Task SetOnline(bool online);

    Task UpdateAddresses(IEnumerable<AddressRecord> addresses, bool online);

    void Attach(IRecordCollection records);

    IEnumerable<DeviceItem> PublisherKeys { get; }

    bool IsPublisherActive(DeviceItem item);

    void Start();

    void Stop();

    Endpoint ConnectionEndpoint { get; }

    bool IsConnected { get; }
}
