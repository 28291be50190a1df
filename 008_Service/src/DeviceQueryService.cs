/*
 * Implements ILocationCollector so each collection call completes at once with an empty result:
 * every method wraps a new empty list in an already completed task and reads none of its
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public class DeviceQueryService : ILocationCollector
{
    public Task<IEnumerable<DeviceResult<Device>>>
    CollectLocationDevices(Location location, ISet<Device> devices, CommandPublisher publisher, IProgress<string> progress = null, bool firstOption = false, bool secondOption = false, bool thirdOption = false, bool fourthOption = false, IEnumerable<Group> groups = null)
    {
        IEnumerable<DeviceResult<Device>> result = new List<DeviceResult<Device>>();

        // Task.FromResult returns a finished task, so awaiting callers resume without waiting.
        return Task.FromResult(result);
    }

    public Task<IEnumerable<IFailureInfo>>
    CollectEmitterStates(Dictionary<Group, ISet<Emitter>> emittersByGroup, IEnumerable<Device> devices, IProgress<int> progress)
    {
        // This compiles because IEnumerable<T> is covariant and DeviceResult<Device> converts to
        // IFailureInfo.
        IEnumerable<IFailureInfo> result = new List<DeviceResult<Device>>();

        return Task.FromResult(result);
    }

    public Task<IEnumerable<IFailureInfo>>
    CollectEmitterStatesBatched(Dictionary<Group, ISet<Emitter>> emittersByGroup, IEnumerable<Device> devices, IProgress<int> progress)
    {
        // Gives the same empty result as the unbatched method.
        IEnumerable<IFailureInfo> result = new List<DeviceResult<Device>>();

        return Task.FromResult(result);
    }
}
