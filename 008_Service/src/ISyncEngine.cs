/*
 * Declares a sync run over a project's set of devices, coordinated through a BatchCoordinator with
 * optional string progress and flags. It also declares conflict resolution and change application
 * keyed by ItemGroup, both returning ErrorInfo results.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface ISyncEngine
{
    Task<IEnumerable<DeviceResult<Device>>> RunSync(Project project, ISet<Device> devices, BatchCoordinator coordinator, IProgress<string> progress = null, bool optionA = false, bool optionB = false, bool optionC = false, bool optionD = false, IEnumerable<ItemGroup> groups = null);

    Task<IEnumerable<ErrorInfo>> ResolveConflicts(Dictionary<ItemGroup, ISet<ChildKey>> changes, IEnumerable<Device> devices, IProgress<int> progress);

    Task<IEnumerable<ErrorInfo>> ApplyChanges(Dictionary<ItemGroup, ISet<ChildKey>> changes, IEnumerable<Device> devices, IProgress<int> progress);
}
