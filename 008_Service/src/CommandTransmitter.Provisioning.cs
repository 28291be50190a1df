using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// The transmit steps: a packet's transmit started and completed (StartTransmitCommandsAsync, CompleteTransmitCommandsAsync).
/// </summary>
public partial class CommandTransmitter
{
    public Task<IEnumerable<DeviceResult<DmxMsgIndex>>> StartTransmitCommands(DeviceAddress device, List<ActionItem> commands, HashSet<DeviceAddress> receivers, bool usePolling, bool lampsAtLeast1_6B, bool emberAtLeast1_6, int maxIndices, IProgress<int> progress, bool hasCpu, bool recordStart, bool awaitReplies)
    {
        return StartTransmitCommandsAsync(device, commands, receivers, usePolling, lampsAtLeast1_6B, emberAtLeast1_6, maxIndices, progress, hasCpu, recordStart, awaitReplies);
    }

    public Task<IEnumerable<DeviceResult<DmxMsgIndex>>> CompleteTransmitCommands(DeviceAddress device, List<ActionItem> commands, HashSet<DeviceAddress> receivers, bool usePolling, IProgress<int> progress)
    {
        return CompleteTransmitCommandsAsync(device, commands, receivers, usePolling, progress);
    }
}
