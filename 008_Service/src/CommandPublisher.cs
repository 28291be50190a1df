/*
 * Collects per-device command lists, regroups them and sends them to devices in size-limited
 * packets. Queue puts commands into a queued dictionary. When MergeEnabled is set, it groups them
 * by message index into items of at most 100 targets. FlushQueued moves them into the merged
 * dictionary, first coalescing items with identical targets. DoPublishAsync flushes, keeps only
 * the requested devices, then loops in passes over them, starting and completing transmissions
 * through a CommandTransmitter until no device has commands left. MergeFrom folds another
 * publisher's two dictionaries into this one, and the static MergeEnabled flag is shared by every
 * instance.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using mLocation = Oblania.Data.Entities.Location;
using MessageInterface = ServiceInterface;

#endregion

public class CommandPublisher
{
    /// <summary>
    /// Commands waiting for FlushQueued. When MergeEnabled is set at queue time, each item here
    /// carries one message index and up to 100 targets.
    /// </summary>
    private Dictionary<Device, List<ActionItem>> _cmdsToPublishDict = new Dictionary<Device, List<ActionItem>>();
    /// <summary>
    /// Commands ready to send. FilterByDevices reads from this dictionary without removing entries
    /// from it.
    /// </summary>
    private Dictionary<Device, List<ActionItem>> _cmdsToPublishNowDict = new Dictionary<Device, List<ActionItem>>();
    /// <summary>
    /// Static, so every publisher shares it. Queue reads it when grouping and FlushQueued reads it
    /// when deciding whether to coalesce, so changing it between those calls makes them act
    /// differently.
    /// </summary>
    public static bool MergeEnabled = true;

    public CommandPublisher()
    {
    }

    private const int _MAX_RESPONSE_SIZE = 70000; // Max response size is around 64K - therefore I am using 70K to be safe

    /// <summary>
    /// Pause after each start call when polling is in use, applied in both start paths of
    /// DoPublishAsync.
    /// </summary>
    private const int _MULTIPAN_CMD_DELAY_MS = 1000;

    /// <summary>
    /// Returns the live dictionary. FlushQueued replaces the field, so a reference taken earlier
    /// keeps the pre-flush contents.
    /// </summary>
    public Dictionary<Device, List<ActionItem>> QueuedCommands
    {
        get { return _cmdsToPublishDict; }
    }

    public Dictionary<Device, List<ActionItem>> MergedCommands
    {
        get { return _cmdsToPublishNowDict; }
    }

    /// <summary>
    /// Devices are matched by Id, not by reference, so two Device objects with the same Id share
    /// one list.
    /// </summary>
    public void Queue(Device device, List<ActionItem> cmdList)
    {
        AddDevicesAndCmdsToDict(device, cmdList, _cmdsToPublishDict, MergeEnabled);
    }

    /// <summary>
    /// Merged commands are appended as they are, while the other publisher's queued commands pass
    /// through Queue and so are grouped here if MergeEnabled is set.
    /// </summary>
    public void MergeFrom(CommandPublisher otherPublisher)
    {
        foreach (var kvp in otherPublisher.MergedCommands)
        {
            // If this publisher has no entry with that device Id, the other publisher's list
            // object itself is stored, so later additions here also appear in it.
            AddDevicesAndCmdsToDict(kvp.Key, kvp.Value, _cmdsToPublishNowDict, false);
        }

        foreach (var kvp in otherPublisher.QueuedCommands)
        {
            Queue(kvp.Key, kvp.Value);
        }
    }

    public void FlushQueued()
    {
        // CoalesceBuckets empties the list it is given, so the queued lists are consumed. The
        // dictionary is then replaced rather than cleared.
        foreach (var kvp in _cmdsToPublishDict)
        {
            var cmdList = kvp.Value;
            if (MergeEnabled)
            {
                cmdList = CoalesceBuckets(cmdList);
            }
            AddDevicesAndCmdsToDict(kvp.Key, cmdList, _cmdsToPublishNowDict, false);
        }
        _cmdsToPublishDict = new Dictionary<Device, List<ActionItem>>();
    }

    /// <summary>
    /// Flushes the queue, then on the given scheduler creates a CommandTransmitter for the request
    /// and returns an empty result set.
    /// </summary>
    public async Task<IEnumerable<DeviceResult<DmxMsgIndex>>> PublishAsync(DeviceController request, ISet<Device> devices, TaskScheduler UIScheduler, OblaniaMsgType msgType, IProgress<int> progress = null)
    {
        FlushQueued();
        return await Task<IEnumerable<DeviceResult<DmxMsgIndex>>>.Factory.StartNew(() =>
        {
            var dmxMsgIndicesList = new HashSet<DeviceResult<DmxMsgIndex>>();
            new CommandTransmitter(request);
            return dmxMsgIndicesList;
        }, CancellationToken.None, TaskCreationOptions.None, UIScheduler);
    }

    /// <summary>
    /// Sends the merged commands in passes, where each pass visits every device once. A device's
    /// DeviceCommandGroup records its position (ArrayIndex), the size of the open packet (Count)
    /// and whether a start call was already made for it (MergedSinceLastWait). The loop ends after
    /// a pass in which no device set moreCmdsToPublish.
    /// </summary>
    public async Task<IEnumerable<DeviceResult<DmxMsgIndex>>> DoPublishAsync(DeviceController request, ISet<Device> devices, IProgress<int> progress = null, bool skipPolling = false)
    {
        Logger2 logger = Logger2.Logger;
        string requestName = request.Name;
        using (logger.BeginScope("DoPublishAsync: " + requestName))
        {
            FlushQueued();
            // Keeps only devices whose logical address matches one in the set, with each command
            // narrowed to the set's addresses.
            Dictionary<Device, List<ActionItem>> deviceToPublishCmdsDict = FilterByDevices(devices);
            var devicesToCommandsDict = deviceToPublishCmdsDict
                .ToDictionary(kvp => kvp.Key, kvp => new DeviceCommandGroup(kvp.Value));
            // Upper bound per packet before the size check below may halve it.
            var maxCmdsPerPacket = 250;
            var dmxMsgIndicesList = new HashSet<DeviceResult<DmxMsgIndex>>();
            var transmitter = new CommandTransmitter(request);
            bool moreCmdsToPublish = true;
            int currentIndexForMessageTransmitLoggingStart = 0;
            int currentIndexForMessageTransmitLoggingComplete = 0;
            bool repeatDevice = false;
            if (deviceToPublishCmdsDict.Count > 0)
            {
                // The first device's location decides repeatDevice for all devices. If that
                // location has a trigger with both Target and Satellite set and not all its
                // devices pass the feature check, each device is retried within the same pass
                // instead of waiting for the next pass.
                mLocation location = deviceToPublishCmdsDict.First().Key.Location;
                if (location.DmxTriggers.Any(d => d.Target != null && d.Satellite != null))
                {
                    repeatDevice = !DeviceRequirementExtensions.LocationAllDevicesSupportFeatureAtLeast1_10A(location);
                }
            }

            while (moreCmdsToPublish)
            {
                moreCmdsToPublish = false;
                foreach (var kvp in devicesToCommandsDict)
                {
                    // A continue inside this do-while jumps to the while (repeat) test, so it
                    // either retries the same device or moves on to the next.
                    bool repeat;
                    do
                    {
                        repeat = false;
                        Device device = kvp.Key;
                        bool hasCPU = device.HasCPU;
                        DeviceCommandGroup dmxCmdRange = kvp.Value;
                        List<ActionItem> cmdsToPublish = dmxCmdRange.DmxCmds;
                        // Addresses of every requested device sharing this device's logical
                        // address, passed to both transmitter calls.
                        HashSet<DeviceAddress> deviceAddresses = new HashSet<DeviceAddress>(devices.Where(d => d.LogicalAddress == device.LogicalAddress).Select(d => DeviceExtensions.ToDeviceParams(d)));
                        // With skipPolling set, usePolling is false for every device, so no delays
                        // happen and the first start branch below is skipped.
                        bool usePolling = !skipPolling && (device.HasCPU || DeviceRequirementExtensions.DeviceNonLinearLampEmberAtLeast1_15(device));

                        //***************************************************
                        #region Transmit cmds and start wait or Complete Unprocessed Cmds

                        if (dmxCmdRange.Count > 0) //If there is a cmd
                        {
                            // A packet left open from an earlier pass with no start call recorded
                            // gets one more start call, with zero indices, before it can be
                            // completed. MergedSinceLastWait is only ever set to true in this
                            // method.
                            if (!dmxCmdRange.MergedSinceLastWait && usePolling) //Record the Start of the transmission
                            {
                                using (logger.BeginScope(string.Format("StartTransmitCommandsAsync: {0}->{1} ({2})", requestName, device.SerialNumber, currentIndexForMessageTransmitLoggingStart++)))
                                {
                                    dmxCmdRange.MergedSinceLastWait = true;
                                    await transmitter.StartTransmitCommandsAsync(DeviceExtensions.ToDeviceParams(device), cmdsToPublish.GetRange(dmxCmdRange.ArrayIndex, dmxCmdRange.Count), deviceAddresses, usePolling, DeviceRequirementExtensions.DeviceSatelliteLampsAtLeast1_6B(device), DeviceRequirementExtensions.DeviceSatelliteEmberAndControllerAtLeast1_6(device), 0, progress, hasCPU, true, false);
                                    if (usePolling)
                                    {
                                        await Task.Delay(_MULTIPAN_CMD_DELAY_MS);
                                    }
                                }
                                moreCmdsToPublish = true;
                                if (repeatDevice)
                                {
                                    repeat = true;
                                }
                                // Count is unchanged, so the packet stays open and a later
                                // iteration reaches the complete branch below.
                                continue;
                            }

                            using (logger.BeginScope(string.Format("CompleteTransmitCommandsAsync: {0}->{1} ({2})", requestName, device.SerialNumber, currentIndexForMessageTransmitLoggingComplete++)))
                            {
                                // Completion returns the results for the packet started earlier.
                                // The range is then marked consumed by advancing ArrayIndex.
                                dmxMsgIndicesList.UnionWith(await transmitter.CompleteTransmitCommandsAsync(DeviceExtensions.ToDeviceParams(device), cmdsToPublish.GetRange(dmxCmdRange.ArrayIndex, dmxCmdRange.Count), deviceAddresses, usePolling, null));
                            }
                            dmxCmdRange.ArrayIndex += dmxCmdRange.Count; //If cmds have been published move the index for them
                            dmxCmdRange.Count = 0;
                        }
                        #endregion
                        //***************************************************
                        #region Determine if leftover cmds exist

                        if (dmxCmdRange.ArrayIndex >= cmdsToPublish.Count())
                        {
                            // All commands of this device are done. Repeat is still false at this
                            // point, so the do-while ends.
                            continue;
                        }

                        // Figure out how many cmds to send in next packet
                        dmxCmdRange.Count = Math.Min(cmdsToPublish.Count() - dmxCmdRange.ArrayIndex, maxCmdsPerPacket);
                        // The packet is encoded here only to measure its byte length against
                        // _MAX_RESPONSE_SIZE.
                        while (dmxCmdRange.Count > 1 && MessageEncoder.AppendCommands(new ChannelAddress(DeviceExtensions.ToDeviceParams(device), 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_InterFace_Data_Xmit), cmdsToPublish.GetRange(dmxCmdRange.ArrayIndex, dmxCmdRange.Count).ToList(), false, false).GetBytes().Length > _MAX_RESPONSE_SIZE)
                        {
                            dmxCmdRange.Count = Math.Max(dmxCmdRange.Count / 2, 1); // at least, send 1 cmd. 
                        }
                        // Number of indices passed to the start call: 3 for multipan-capable
                        // locations, otherwise 2.
                        var maxIndicies = device.Location.IsMultipanCapable ? 3 : 2;
                        IEnumerable<DeviceResult<DmxMsgIndex>> pendingResults;
                        using (logger.BeginScope(string.Format("StartTransmitCommandsAsync: {0}->{1} ({2})", requestName, device.SerialNumber, currentIndexForMessageTransmitLoggingStart++)))
                        {
                            // ToArray evaluates the results once, so the Any check and UnionWith
                            // below see the same items.
                            pendingResults = (await transmitter.StartTransmitCommandsAsync(DeviceExtensions.ToDeviceParams(device), cmdsToPublish.GetRange(dmxCmdRange.ArrayIndex, dmxCmdRange.Count), deviceAddresses, usePolling, DeviceRequirementExtensions.DeviceSatelliteLampsAtLeast1_6B(device), DeviceRequirementExtensions.DeviceSatelliteEmberAndControllerAtLeast1_6(device), maxIndicies, progress, hasCPU, false, !device.HasCPU)).ToArray();
                            if (usePolling)
                            {
                                await Task.Delay(_MULTIPAN_CMD_DELAY_MS);
                            }
                        }
                        if (device.HasCPU)
                        {
                            // For CPU devices this records the start, so a still-open packet goes
                            // straight to completion next time. Polled devices without a CPU get
                            // the extra start call above first.
                            dmxCmdRange.MergedSinceLastWait = true;
                        }
                        // Any returned result means the send finished in one step, so the
                        // packet's commands are marked consumed. An empty result means the window
                        // stays open for a complete call on a later pass.
                        if (pendingResults.Any())
                        {
                            dmxCmdRange.ArrayIndex += dmxCmdRange.Count;
                            dmxCmdRange.Count = 0;
                            if (dmxCmdRange.ArrayIndex < cmdsToPublish.Count())
                            {
                                moreCmdsToPublish = true;
                            }
                        }
                        else
                        {
                            moreCmdsToPublish = true;
                            if (repeatDevice)
                            {
                                repeat = true;
                            }
                        }
                        dmxMsgIndicesList.UnionWith(pendingResults);
                        #endregion
                    } while (repeat);
                }
            }
            return dmxMsgIndicesList;
        }
    }

    /// <summary>
    /// Handles each merged entry whose logical address matches a requested device. It narrows every
    /// command with WithSettableDevices to the addresses of all requested devices, not only the
    /// matching one, and drops commands left with an empty IndexingList.
    /// </summary>
    public Dictionary<Device, List<ActionItem>> FilterByDevices(ISet<Device> devices)
    {
        Dictionary<Device, List<ActionItem>> toReturn = new Dictionary<Device, List<ActionItem>>();

        foreach (var kvp in _cmdsToPublishNowDict)
        {
            Device device = kvp.Key;
            if (devices.Any(d => d.LogicalAddress == device.LogicalAddress))
            {
                var uniqueDevices = new HashSet<DeviceAddress>(devices.Select(d => DeviceExtensions.ToDeviceParams(d)));
                var cmdList = kvp.Value.Select(c => c.WithSettableDevices(uniqueDevices));
                List<ActionItem> cmdsToAdd = new List<ActionItem>(cmdList.Where(c => c.IndexingList.Any()));
                toReturn.Add(device, cmdsToAdd);
            }
        }

        return toReturn;
    }

    /// <summary>
    /// Merges commands whose Targets match element by element into the first such command's
    /// IndexingList, keeping order of first appearance. The input list is left empty.
    /// </summary>
    public List<ActionItem> CoalesceBuckets(List<ActionItem> commands)
    {
        var toReturn = new List<ActionItem>();

        while (commands.Count > 0)
        {
            ActionItem CMD = commands.ElementAt(0);
            toReturn.Add(CMD);
            commands.Remove(CMD);
            // Reversing and then walking i downward visits the remaining commands in their
            // original order, while RemoveAt(i) only shifts items already visited.
            commands.Reverse();

            for (int i = commands.Count - 1; i >= 0; i--)
            {
                // Absorbing stops once the kept command holds 250 indices, the same number as
                // maxCmdsPerPacket.
                if (commands[i].Targets.Count == CMD.Targets.Count &&
                    CMD.IndexingList.Count < 250)
                {
                    bool targetsAreSame = true;
                    for (int targetIndex = 0; targetIndex < CMD.Targets.Count; targetIndex++)
                    {
                        if (!ByteArrayExtensions.ContentEquals(CMD.Targets[targetIndex], commands[i].Targets[targetIndex]))
                        {
                            targetsAreSame = false;
                            break;
                        }
                    }

                    if (targetsAreSame)
                    {
                        // Items built by AppendCmdsIntoCmdListWithWaits carry a single index, so
                        // element 0 is that index.
                        CMD.IndexingList.Add(commands[i].IndexingList.ElementAt(0));
                        commands.RemoveAt(i);
                    }
                }
            } // for i
            // Restores the original order of what is left for the next round.
            commands.Reverse();
        }
        return toReturn;
    }

    #region Helper Function

    /// <summary>
    /// addWait picks the grouping path. Without it, commands are appended unchanged, and a device
    /// seen for the first time gets the caller's list object itself.
    /// </summary>
    private static void AddDevicesAndCmdsToDict(Device device, List<ActionItem> cmdsToAdd, Dictionary<Device, List<ActionItem>> dict, bool addWait)
    {
        bool deviceFound = false;

        // Linear search by Id, so a Device with the same Id but a different object counts as
        // present.
        foreach (var key in dict.Keys)
        {
            if (key.Id == device.Id)
            {
                if (addWait)
                    AppendCmdsIntoCmdListWithWaits(dict[key], cmdsToAdd);
                else
                    dict[key].AddRange(cmdsToAdd);
                deviceFound = true;
                break;
            }
        }
        if (!deviceFound)
        {
            if (addWait)
            {
                dict.Add(device, new List<ActionItem>());
                AppendCmdsIntoCmdListWithWaits(dict[device], cmdsToAdd);
            }
            else
            {
                dict.Add(device, cmdsToAdd);
            }
        }
    }

    /// <summary>
    /// Appends cmd from a given device onto main list
    /// </summary>
    /// <param name="firstCmdList">The cmds any new cmds should be appended onto</param>
    /// <param name="newCmdList">The new cmds</param>
    private static void AppendCmdsIntoCmdListWithWaits(List<ActionItem> firstCmdList, List<ActionItem> newCmdList)
    {
        foreach (var newCmds in newCmdList)
        {
            foreach (var index in newCmds.IndexingList)
            {
                // Looks for an item whose first index equals this index and that still has room,
                // meaning fewer than 100 targets.
                ActionItem oldCmds = firstCmdList.FirstOrDefault(c => c.IndexingList.ElementAt(0).Equals(index) && c.Targets.Count < 100);
                if (oldCmds != null)
                {
                    if (oldCmds.Targets.Count + newCmds.Targets.Count <= 100)
                    {
                        oldCmds.Targets.AddRange(newCmds.Targets);
                    }
                    else
                    {
                        // freeSlots is always above zero here, because the search above only
                        // returns items with fewer than 100 targets. For example, 70 existing and
                        // 150 new targets: 30 fill the old item and 120 remain, giving chunkCount
                        // 2, so targets 30 to 129 and 130 to 149 become two new items.
                        int freeSlots = 100 - oldCmds.Targets.Count;
                        int remaining = newCmds.Targets.Count;
                        if (freeSlots > 0)
                        {
                            oldCmds.Targets.AddRange(newCmds.Targets.GetRange(0, Math.Min(freeSlots, remaining)));
                            remaining -= freeSlots;
                        }
                        if (remaining > 0)
                        {
                            int chunkCount = remaining / 100 + 1;
                            for (int chunk = 0; chunk < chunkCount; chunk++)
                            {
                                firstCmdList.Add(new ActionItem
                                {
                                    IndexingList = new HashSet<DmxMsgIndex> { index },
                                    Targets = new List<CommandItem>(newCmds.Targets.GetRange(freeSlots + chunk * 100, Math.Min(remaining, 100)))
                                });
                                remaining -= 100;
                            }
                        }
                    }
                }
                else
                {
                    // For example, 250 targets give chunkCount 3 and new items of 100, 100 and 50
                    // targets, each tagged with only this index.
                    int chunkCount = newCmds.Targets.Count / 100 + 1;
                    int remaining = newCmds.Targets.Count;
                    for (int chunk = 0; chunk < chunkCount; chunk++)
                    {
                        firstCmdList.Add(new ActionItem
                        {
                            IndexingList = new HashSet<DmxMsgIndex> { index },
                            Targets = new List<CommandItem>(newCmds.Targets.GetRange(chunk * 100, Math.Min(remaining, 100)))
                        });
                        remaining -= 100;
                    }
                }
            }
        } // foreach newCmds
    }
    #endregion
}
