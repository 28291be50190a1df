/*
 * Declares the publishing side of the service. It lists and publishes device items to addresses,
 * subscribes devices, provisions and deprovisions, and links, merges and swaps devices. It also
 * queries profiles, status and access. Every method except Reconnect returns a Task, and Options
 * exposes the BridgeSettings in use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IPublisherService
{
    BridgeSettings Options { get; }

    Task<IEnumerable<DeviceItem>> GetPublishers();

    /// <summary>
    /// force is false when omitted, whereas Republish requires callers to pass it.
    /// </summary>
    Task Publish(DeviceItem item, AddressRecord address, bool force = false);

    Task Republish(DeviceItem item, AddressRecord address, bool force);

    Task Unpublish(AddressRecord address);

    Task Subscribe(IEnumerable<Device> devices, AddressRecord address = null);

    Task SubscribeAll(IEnumerable<Device> devices, AddressRecord address, bool force = false);

    void Reconnect();

    Task<bool> IsPublished(AddressRecord address);

    Task<bool> IsSubscribed(AddressRecord address);

    /// <summary>
    /// Omitted arguments mean useCache is true, retries is 2 and force is false.
    /// </summary>
    Task<IEnumerable<Device>> GetSubscribers(AddressRecord address, bool useCache = true, int retries = 2, bool force = false);

    Task ClearSubscriptions();

    Task Assign(Device device, AddressRecord address);

    Task AssignGroups(Device device, IEnumerable<ItemGroup> groups);

    Task Provision(DeviceGroup group, AddressRecord address);

    /// <summary>
    /// Marked obsolete; the attribute's message points callers to a different route for sending the
    /// unjoin.
    /// </summary>
    [Obsolete("should use GetDeprovisionPubliser and the PublishingService to send the unjoin")]
    Task Unjoin(IEnumerable<Device> devices);

    Task Synchronize();

    Task Deprovision(DeviceItem item);

    Task Link(Device device, AddressRecord address, bool link);

    Task Initialize();

    Task<IEnumerable<Device>> GetAssignments(Device device);

    Task Merge(Device source, Device target);

    Task Swap(Device first, Device second);

    Task Revoke(DeviceGroup group);

    Task<Device> FindByName(string name, AddressRecord address);

    /// <summary>
    /// refresh is false when omitted, as it is for HasAccess.
    /// </summary>
    Task<CommandResponse> GetProfile(AddressRecord address, bool refresh = false);

    /// <summary>
    /// devices may be left out, in which case it arrives as null.
    /// </summary>
    Task Grant(Project project, Device device, IEnumerable<Device> devices = null);

    Task Archive(DeviceGroup group, bool force = false);

    Task<DeviceResult<Device>> GetItem(Device device);

    Task<SyncConfirmation> GetStatus(Project project);

    Task<bool> HasAccess(EventLog log, bool refresh = false);

    Task Remove(DeviceGroup group);
}
