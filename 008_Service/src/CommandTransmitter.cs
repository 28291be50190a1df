using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Generated;

/// <summary>
/// The bytes of one publish packet: every command of each batch once for each of its message
/// indices (the form the size check of CommandPublisher measures).
/// </summary>
public partial class MessageEncoder
{
    private readonly List<Tuple<DmxMsgIndex, CommandItem>> messages = new List<Tuple<DmxMsgIndex, CommandItem>>();

    /// <summary>
    /// The packet of the batches for the channel's device. useRelay and includeOpcodes are not
    /// read: the commands go to the device directly and report no opcodes.
    /// </summary>
    public static MessageEncoder AppendCommands(ChannelAddress address, List<ActionItem> commands, bool useRelay, bool includeOpcodes)
    {
        var encoder = new MessageEncoder();
        foreach (ActionItem action in commands)
            foreach (DmxMsgIndex index in action.IndexingList)
                encoder.messages.AddRange(action.Targets.Select(item => Tuple.Create(index, item)));
        return encoder;
    }

    public IEnumerable<Tuple<DmxMsgIndex, CommandItem>> Messages { get { return messages; } }

    public byte[] GetBytes()
    {
        var bytes = new byte[messages.Sum(m => m.Item2.LengthInBytes())];
        int offset = 0;
        foreach (var message in messages)
        {
            message.Item2.CopyTo(bytes, offset);
            offset += message.Item2.LengthInBytes();
        }
        return bytes;
    }
}

/// <summary>
/// Sends a publish's packets to a device through its controller, and collects the message indices
/// that did not go through (the device's failing status, or none in time).
/// </summary>
public partial class CommandTransmitter
{
    private readonly DeviceController controller;
    private readonly Dictionary<ActionItem, List<Tuple<DmxMsgIndex, AckResponse>>> sent = new Dictionary<ActionItem, List<Tuple<DmxMsgIndex, AckResponse>>>();

    public CommandTransmitter(DeviceController controller)
    {
        this.controller = controller;
    }

    /// <summary>
    /// Sends the packet's commands to the device, once for each of their message indices. With
    /// recordStart nothing is sent: the device is asked for its message status, the start of the
    /// wait a later complete call ends. A device without a CPU (awaitReplies) is waited for at once.
    /// Only failures are returned; none means the packet waits for CompleteTransmitCommandsAsync.
    /// Each command goes to the device as it is, so the firmware flags and the index limit, which
    /// shape an indexed packet, are not read here.
    /// </summary>
    public async Task<IEnumerable<DeviceResult<DmxMsgIndex>>> StartTransmitCommandsAsync(DeviceAddress device, List<ActionItem> commands, HashSet<DeviceAddress> receivers, bool usePolling, bool lampsAtLeast1_6B, bool emberAtLeast1_6, int maxIndices, IProgress<int> progress, bool hasCpu, bool recordStart, bool awaitReplies)
    {
        if (recordStart)
        {
            await controller.RequestStatus(device);
            return new DeviceResult<DmxMsgIndex>[0];
        }
        foreach (ActionItem action in commands)
        {
            sent[action] = MessageEncoder.AppendCommands(new ChannelAddress(device), new List<ActionItem> { action }, false, false).Messages
                .Select(m => Tuple.Create(m.Item1, controller.SendCommand(m.Item1.Device ?? device, m.Item2.Message))).ToList();
        }
        if (progress != null)
            progress.Report(commands.Count);
        return awaitReplies ? await CollectFailuresAsync(device, commands, false) : new DeviceResult<DmxMsgIndex>[0];
    }

    /// <summary>
    /// Waits for the replies of the packet's commands; with polling, the device's message status
    /// is asked for afterwards, and a failing status fails each index the device took.
    /// </summary>
    public Task<IEnumerable<DeviceResult<DmxMsgIndex>>> CompleteTransmitCommandsAsync(DeviceAddress device, List<ActionItem> commands, HashSet<DeviceAddress> receivers, bool usePolling, IProgress<int> progress)
    {
        return CollectFailuresAsync(device, commands, usePolling);
    }

    private async Task<IEnumerable<DeviceResult<DmxMsgIndex>>> CollectFailuresAsync(DeviceAddress device, List<ActionItem> commands, bool usePolling)
    {
        var failures = new HashSet<DeviceResult<DmxMsgIndex>>();
        var replies = commands.Where(sent.ContainsKey).SelectMany(action => sent[action]).ToList();
        foreach (var reply in replies)
        {
            await reply.Item2;
            if (reply.Item2.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.kStatus_Success)
                failures.Add(new FailureResult<DmxMsgIndex>(reply.Item1, "The device did not take the command", reply.Item2.Status));
        }
        var taken = replies.Where(r => r.Item2.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.kStatus_Success).ToList();
        if (usePolling && taken.Any())
        {
            var status = controller.RequestStatus(device);
            await status;
            if (status.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.kStatus_Success)
                failures.UnionWith(taken.Select(r => new FailureResult<DmxMsgIndex>(r.Item1, "The device reported a failed message", status.Status)));
        }
        return failures;
    }
}
