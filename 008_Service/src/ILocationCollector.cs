/*
 * Declares asynchronous collection of a location's devices and of emitter states keyed by group,
 * each returning per-item results or failures.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;

public interface ILocationCollector
{
    /// <summary>
    /// Optional parameters default to a null progress reporter, false for every flag, and null for
    /// groups.
    /// </summary>
    Task<IEnumerable<DeviceResult<Device>>> CollectLocationDevices(Location location, ISet<Device> devices, CommandPublisher publisher, IProgress<string> progress = null, bool refresh = false, bool force = false, bool skipPing = false, bool verbose = false, IEnumerable<Group> groups = null);

    Task<IEnumerable<IFailureInfo>> CollectEmitterStates(Dictionary<Group, ISet<Emitter>> emitters, IEnumerable<Device> devices, IProgress<int> progress);

    Task<IEnumerable<IFailureInfo>> CollectEmitterStatesBatched(Dictionary<Group, ISet<Emitter>> emitters, IEnumerable<Device> devices, IProgress<int> progress);
}
