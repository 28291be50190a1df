/*
 * Meets the sync engine contract without doing any work: each of the three methods ignores its
 * arguments and returns an already-completed task holding an empty collection, so callers see no
 * device results and no errors.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public class SourceLoader : ISyncEngine
{
    /// <summary>
    /// No parameter is read, so progress gets no reports and the optional flags change nothing.
    /// </summary>
    public Task<IEnumerable<DeviceResult<Device>>> RunSync(Project pars,
            ISet<Device> parentGroups, BatchCoordinator cacheConsumer,
            System.IProgress<string> progress = null, bool verbose = false,
            bool skipCacheCheck = false, bool skipCacheUpdate = false,
            bool needCachePropertyGenerationAsWell = false,
            IEnumerable<ItemGroup> coveringPieholes = null)
    {
        IEnumerable<DeviceResult<Device>> res = new List<DeviceResult<Device>>();
        // Task.FromResult wraps the list in a finished task, so awaiting it completes at once.
        return Task.FromResult(res);
    }

    public Task<IEnumerable<ErrorInfo>>
        ResolveConflicts(Dictionary<ItemGroup, ISet<ChildKey>> pieholesInput,
                IEnumerable<Device> groupIDs, System.IProgress<int> progress)
    {
        IEnumerable<ErrorInfo> res = new List<DeviceResult<Device>>();
        return Task.FromResult(res);
    }
    /// <summary>
    /// Like ResolveConflicts, this returns an empty error sequence whatever the input.
    /// </summary>
    public Task<IEnumerable<ErrorInfo>>
        ApplyChanges(Dictionary<ItemGroup, ISet<ChildKey>> pieholesInput,
                IEnumerable<Device> groupIDs, System.IProgress<int> progress)
    {
        IEnumerable<ErrorInfo> res = new List<DeviceResult<Device>>();
        return Task.FromResult(res);
    }

}
