/*
 * Declares an enumerable, disposable collection of DeviceHandle entries that can be looked up by
 * device, address or item group. The indexers mirror the single-argument Find overloads. It keeps
 * active address keys separate from pending ones, returns a TaskScheduler for each handle, and
 * saves devices or addresses either singly or in batches.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IRecordCollection : IEnumerable<DeviceHandle>, IDisposable
{
    bool IsEmpty { get; }

    DeviceHandle Find(Device device);

    DeviceHandle this[Device device] { get; }

    DeviceHandle Find(Device device, AccessModes mode);

    DeviceHandle Find(AddressRecord address);

    DeviceHandle this[AddressRecord address] { get; }

    DeviceHandle Find(AddressRecord address, AccessModes mode);

    IEnumerable<DeviceHandle> FindAll(ItemGroup group);

    IEnumerable<DeviceHandle> this[ItemGroup group] { get; }

    IEnumerable<AddressRecord> ActiveKeys { get; }

    IEnumerable<AddressRecord> PendingKeys { get; }

    TaskScheduler GetScheduler(DeviceHandle handle);

    bool Contains(Device device);

    Task Save(Device device, bool persist, bool force = false);

    Task SaveAll(IEnumerable<Device> devices, bool persist);

    Task Save(AddressRecord address, bool persist);

    Task SaveAll(IEnumerable<AddressRecord> addresses, bool persist);

    /// <summary>
    /// Only persist and wait are required; the defaults are force false, retries 2 and quiet false.
    /// </summary>
    Task Flush(bool persist, bool wait, bool force = false, int retries = 2, bool quiet = false);

    void Clear();
}
