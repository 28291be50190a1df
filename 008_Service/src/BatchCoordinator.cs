using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public class BatchCoordinator
{
    /// <summary>
    /// Maximum encoded payload size of a single upload chunk in bytes
    /// </summary>
    private const int MAXIMUM_PACKET_SIZE_DISPOSAL = 70000;
    /// <summary>
    /// Delay in milliseconds after each throttled upload
    /// </summary>
    private const int SENDING_INTERVAL_DELAY = 1000;

    /// <summary>
    /// Static, so this setting applies to every coordinator at once.
    /// </summary>
    public static bool CoalesceEnabled = true;

    Dictionary<Device, List<DependencyLink>> inputPackets;
    Dictionary<Device, List<DependencyLink>> copyInputPackets;

    public BatchCoordinator()
    {
        inputPackets = new Dictionary<Device, List<DependencyLink>>();
        copyInputPackets = new Dictionary<Device, List<DependencyLink>>();
    }

    /// <summary>
    /// Returns the live dictionary, not a copy. Changes made by callers affect the next commit.
    /// </summary>
    public Dictionary<Device, List<DependencyLink>> Pending
    {
        get
        {
            return inputPackets;
        }
    }

    public Dictionary<Device, List<DependencyLink>> Committed
    {
        get
        {
            return copyInputPackets;
        }
    }

    /// <summary>
    /// Pending records go through slot filling when CoalesceEnabled is true; otherwise each
    /// device's list is appended as given.
    /// </summary>
    public void AddPending(Device masterRoom, List<DependencyLink> input)
    {
        AddUpdatePackets(masterRoom, input, inputPackets, CoalesceEnabled);
    }
    
    /// <summary>
    /// Committed records of the other coordinator are appended as they are. Its pending records go
    /// through AddPending, so they stay pending here and are coalesced at the next commit.
    /// </summary>
    public void MergeFrom(BatchCoordinator input)
    {
        foreach(KeyValuePair<Device, List<DependencyLink>> x in input.Committed)
        {
            AddUpdatePackets(x.Key, x.Value, copyInputPackets, false);
        }

        foreach (KeyValuePair<Device, List<DependencyLink>> x in input.Pending)
        {
            AddPending(x.Key, x.Value);
        }
    }

    /// <summary>
    /// Moves every pending list into the committed set, coalesced first when enabled. Pending is
    /// then replaced by a new empty dictionary, so the moved lists are no longer reachable through
    /// Pending.
    /// </summary>
    public void CommitPending()
    {
        foreach (KeyValuePair<Device, List<DependencyLink>> x in inputPackets)
        {
            List<DependencyLink> slot = x.Value;
            if(CoalesceEnabled)
            {
                slot = CoalesceBatches(slot);
            }

            AddUpdatePackets(x.Key, slot, copyInputPackets, false);
        }

        inputPackets = new Dictionary<Device, List<DependencyLink>>();
    }

    public async Task<IEnumerable<DeviceResult<ChannelValue>>> ExecuteOnSchedulerAsync(SyncRequest service, ISet<Device> slots, TaskScheduler scheduler, ServiceRoutine routine, IProgress<int> progress = null)
    {
        // Moves pending records into the committed set before the task starts.
        CommitPending();

        Task<IEnumerable<DeviceResult<ChannelValue>>> scanTask = Task<IEnumerable<DeviceResult<ChannelValue>>>.Factory.StartNew(() =>
        {
            var result = new HashSet<DeviceResult<ChannelValue>>();
            new BatchUploader(service);
            return result;
        }, CancellationToken.None, TaskCreationOptions.None, scheduler);

        return await scanTask;
    }

    /// <summary>
    /// Upload the committed packets to the given devices in size-limited chunks until every device has accepted them.
    /// </summary>
    /// <param name="service">Request to execute</param>
    /// <param name="slots">Devices to upload to</param>
    /// <param name="progress">Progress receiver</param>
    /// <param name="skipChecks">True to upload without throttling</param>
    /// <returns>Results reported by the devices</returns>
    public async Task<IEnumerable<DeviceResult<ChannelValue>>> ExecuteAsync(SyncRequest service, ISet<Device> slots, IProgress<int> progress = null, bool skipChecks = false)
    {
        ActivityLog log = ActivityLogProvider.Current;
        string requestName = service.Name;

        using (log.BeginScope(ResourceStrings.Get(20479) + requestName))
        {
            // Commits first, so records added before this call are part of the plan.
            CommitPending();

            Dictionary<Device, List<DependencyLink>> outputPackets = BuildPlan(slots);

            Dictionary<Device, GroupProgress> packedDevices = outputPackets.ToDictionary(x => x.Key, x => new GroupProgress(x.Value));

            int maxItemsPerGroup = 250;

            var result = new HashSet<DeviceResult<ChannelValue>>();
            var uploader = new BatchUploader(service);

            bool hasPending = true;
            int attemptCount = 0;
            int secondaryCount = 0;
            bool needsPolicyCheck = false;

            // The policy check is decided from the project of the first planned device. When there
            // is no plan or no operand with both ends set, it stays false.
            if (outputPackets.Count > 0)
            {
                Project project = outputPackets.First().Key.Project;

                if (project.Operands.Any(x => x.Source != null && x.Target != null))
                {
                    needsPolicyCheck = !DeviceVersionExtensions.ProjectHasNoV1_2Devices(project);
                }
            }

            // Each round visits every device. A round that leaves any device unfinished sets
            // hasPending and starts another round.
            while (hasPending)
            {
                hasPending = false;

                foreach (KeyValuePair<Device, GroupProgress> x in packedDevices)
                {
                    bool groupDone = true;

                    // With needsPolicyCheck set, a device that needs more work is revisited
                    // straight away instead of waiting for the next round.
                    while (groupDone)
                    {
                        groupDone = false;

                        Device device = x.Key;
                        bool keyFlag = device.IsLegacy;
                        GroupProgress rsm = x.Value;
                        List<DependencyLink> items = rsm.Links;

                        // ids holds only the channels of the slots sharing this device's Id.
                        ISet<DeviceChannel> ids = new HashSet<DeviceChannel>(slots.Where(_ => _.Id == device.Id).Select(_ => DeviceProtocolHelpers.ToDeviceKey(_)));

                        // Throttled devices get a one-time probe upload and a one-second pause
                        // after each upload, unless skipChecks is set.
                        bool throttle = !skipChecks && (device.IsLegacy || DeviceVersionExtensions.DeviceNotHubOrV1_15(device));

                        // Count > 0 means a chunk was sent on an earlier pass. It is probed first
                        // if still needed, otherwise confirmed, and then the offset moves past it.
                        if (rsm.Count > 0)
                        {
                            // The probe resends the current chunk with mode 0 and the probe flag.
                            // The chunk is not advanced, so it is confirmed on a later pass.
                            if (!rsm.Probed && throttle)
                            {
                                using (log.BeginScope(string.Format(ResourceStrings.Get(20430), requestName, device.Name, attemptCount++)))
                                {
                                    rsm.Probed = true;

                                    await uploader.UploadAsync(DeviceProtocolHelpers.ToDeviceKey(device), items.GetRange(rsm.Offset, rsm.Count), ids, throttle, DeviceVersionExtensions.ZoneMeetsV1_7Pair(device), DeviceVersionExtensions.ZoneMeetsV1_12Pair(device), 0, progress, keyFlag, true, false);

                                    if (throttle)
                                    {
                                        await Task.Delay(SENDING_INTERVAL_DELAY);
                                    }
                                }

                                hasPending = true;

                                if (needsPolicyCheck)
                                {
                                    groupDone = true;
                                }

                                continue;
                            }

                            using (log.BeginScope(string.Format(ResourceStrings.Get(20259), requestName, device.Name, secondaryCount++)))
                            {
                                result.UnionWith(await uploader.ConfirmAsync(DeviceProtocolHelpers.ToDeviceKey(device), items.GetRange(rsm.Offset, rsm.Count), ids, throttle, null));
                            }

                            rsm.Offset += rsm.Count;
                            rsm.Count = 0;
                        }

                        // All links of this device are handled; nothing more is sent for it.
                        if (rsm.Offset >= items.Count)
                        {
                            continue;
                        }

                        // A chunk starts at up to 250 links and is then halved until the encoded
                        // message is at most 70000 bytes. For example, 250 links that encode too
                        // large are tried as 125, then 62, and so on. The floor of 1 means a
                        // single link is sent even if it alone exceeds the limit.
                        rsm.Count = Math.Min(items.Count - rsm.Offset, maxItemsPerGroup);

                        // Halve the chunk until its encoded payload fits the maximum size
                        while (rsm.Count > 1 && PayloadEncoder.Encode(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_MASTER_INTERFACE), items.GetRange(rsm.Offset, rsm.Count).ToList(), false, false).ToBytes().Length > MAXIMUM_PACKET_SIZE_DISPOSAL)
                        {
                            rsm.Count = Math.Max(rsm.Count / 2, 1);
                        }

                        // Mode is 3 for projects in extended mode and 2 otherwise.
                        int mode = device.Project.UsesExtendedMode ? 3 : 2;

                        IEnumerable<DeviceResult<ChannelValue>> chunkResults;

                        using (log.BeginScope(string.Format(ResourceStrings.Get(20430), requestName, device.Name, attemptCount++)))
                        {
                            chunkResults = (await uploader.UploadAsync(DeviceProtocolHelpers.ToDeviceKey(device), items.GetRange(rsm.Offset, rsm.Count), ids, throttle, DeviceVersionExtensions.ZoneMeetsV1_7Pair(device), DeviceVersionExtensions.ZoneMeetsV1_12Pair(device), mode, progress, keyFlag, false, !device.IsLegacy)).ToArray();

                            if (throttle)
                            {
                                await Task.Delay(SENDING_INTERVAL_DELAY);
                            }
                        }

                        // Legacy devices count as probed after any upload, so they never get the
                        // separate probe step afterwards.
                        if (device.IsLegacy)
                        {
                            rsm.Probed = true;
                        }

                        // Any result from the device finishes this chunk: the offset moves past it,
                        // and the remaining links are sent in later chunks. No result leaves the
                        // chunk in place to be confirmed and retried.
                        if (chunkResults.Any())
                        {
                            rsm.Offset += rsm.Count;
                            rsm.Count = 0;
                            if (rsm.Offset < items.Count)
                            {
                                hasPending = true;
                            }
                        }
                        else
                        {
                            hasPending = true;

                            if (needsPolicyCheck)
                            {
                                groupDone = true;
                            }
                        }

                        result.UnionWith(chunkResults);
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Build the upload plan for the given devices from the committed packets, leaving out channels of the given devices
    /// </summary>
    public Dictionary<Device, List<DependencyLink>> BuildPlan(ISet<Device> slots)
    {
        var result = new Dictionary<Device, List<DependencyLink>>();

        foreach (KeyValuePair<Device, List<DependencyLink>> source in copyInputPackets)
        {
            if (slots.Any(_ => _.Id == source.Key.Id))
            {
                var knownIdentities = new HashSet<DeviceChannel>(slots.Select(_ => DeviceProtocolHelpers.ToDeviceKey(_)));

                result.Add(source.Key, new List<DependencyLink>(source.Value.Select(_ => _.Exclude(knownIdentities)).Where(_ => _.resources.Any())));
            }
        }

        return result;
    }

    /// <summary>
    /// Devices are matched by their AccountInfo unit, and the first match wins. Deep mode re-slots
    /// the items per channel. Otherwise the list is appended, or stored as the same list object for
    /// a new device, so later changes to input show up here.
    /// </summary>
    private static void AddUpdatePackets(Device master, List<DependencyLink> input, Dictionary<Device, List<DependencyLink>> alteredResult, bool deep)
    {
        bool added = false;
        // Try to stuff data in slots of existing requests for this device
        foreach (Device keySlot in alteredResult.Keys)
        {
            if (((AccountInfo)keySlot).unit == ((AccountInfo)master).unit)
            {
                if (deep)
                {
                    UpdatePackets(alteredResult[keySlot], input);
                }
                else
                {
                    alteredResult[keySlot].AddRange(input); 
                }
                
                added = true;
                break;
            }
        }

        // New device
        if (!added)
        {
            if (deep)
            {
                alteredResult.Add(master, new List<DependencyLink>());
                UpdatePackets(alteredResult[master], input);
            }
            else
            {
                alteredResult.Add(master, input);
            }
        }
    }

    /// <summary>
    /// Each channel of each input link gets its items in packets of at most 100 (0x64) items.
    /// Packets are matched only on their first resource. Example: a matching packet holds 80 items
    /// and 150 more arrive. 20 fill that packet, and the other 130 become new packets of 100 and 30
    /// items.
    /// </summary>
    private static void UpdatePackets(List<DependencyLink> alteredResult, List<DependencyLink> input)
    {
        foreach (DependencyLink addItem in input)
        {
            foreach (ChannelValue targetElement in addItem.resources)
            {
                var ptrPacket = alteredResult.FirstOrDefault(_ => _.resources.ElementAt(0).Equals(targetElement) && _.items.Count < 0x64);

                if (ptrPacket != null)
                {
                    // If element fit in slot, do that
                    if ((ptrPacket.items.Count + addItem.items.Count) <= 0x64)
                    {
                        ptrPacket.items.AddRange(addItem.items);
                    }
                    else
                    {
                        // Always at least 1 here, because only packets with fewer than 100 items
                        // are matched.
                        int partialItems = (0x64 - ptrPacket.items.Count);

                        int itemsCount = addItem.items.Count;

                        if (partialItems > 0)
                        {
                            // Split elements with existing packets based on maximum size
                            ptrPacket.items.AddRange(addItem.items.GetRange(0, (partialItems < itemsCount) ? partialItems : itemsCount));

                            itemsCount -= partialItems;
                        }

                        if (itemsCount > 0)
                        {
                            // The remaining elements go into new packets of at most 100 items each
                            int newPackets = (int)(itemsCount / 0x64) + 1;

                            for (int i = 0; i < newPackets; i++)
                            {
                                alteredResult.Add(new DependencyLink
                                {
                                    resources = new HashSet<ChannelValue>
                                    {
                                        targetElement
                                    },
                                    items = new List<BatchItem>(addItem.items.GetRange((int)(i * 0x64) + partialItems, (itemsCount > 0x64) ? 0x64 : itemsCount))
                                });

                                itemsCount -= 0x64;
                            }
                        }
                    }
                }
                else
                {
                    // No slots exists. Generate slots with 100 elements
                    int DevPackets = (int)(addItem.items.Count / 0x64) + 1;

                    int frgDevCount = addItem.items.Count;

                    for (int i = 0; i < DevPackets; i++)
                    {
                        alteredResult.Add(new DependencyLink
                        {
                            resources = new HashSet<ChannelValue>
                            {
                                targetElement
                            },
                            items = new List<BatchItem>(addItem.items.GetRange((int)(i * 0x64), (frgDevCount > 0x64) ? 0x64 : frgDevCount))
                        });

                        frgDevCount -= 0x64;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Optimize packet compilation. Reduce number of packets by aggregating packets with the same content
    /// </summary>
    /// <remarks>
    /// A simple greedy algorithm is used.
    /// </remarks>
    /// <param name="input">List of packets</param>
    /// <returns>List of packets</returns>
    public List<DependencyLink> CoalesceBatches(List<DependencyLink> input)
    {
        List<DependencyLink> optimalPackets = new List<DependencyLink>();

        while (input.Count > 0)
        {
            // Take first packet
            DependencyLink optimalSvc = input.ElementAt(0);

            optimalPackets.Add(optimalSvc);

            input.Remove(optimalSvc);

            // After the reverse, walking the indices downward visits the remaining packets in
            // their original order. RemoveAt(i) then leaves the indices still to visit unchanged.
            // The second reverse restores the order.
            input.Reverse();

            for (int i = input.Count - 1; i >= 0; i--)
            {
                // Not reducible packets with different sizes
                if (input[i].items.Count == optimalSvc.items.Count && optimalSvc.resources.Count < 250)
                {
                    bool addable = true;

                    // Content mismatch
                    for (int j = 0; j < optimalSvc.items.Count; j++)
                    {
                        if (!ByteContentExtensions.IsSameContent(optimalSvc.items[j], input[i].items[j]))
                        {
                            addable = false;
                            break;
                        }
                    }

                    if (addable)
                    {
                        optimalSvc.resources.Add(input[i].resources.ElementAt(0));

                        input.RemoveAt(i);
                    }
                }
            }

            input.Reverse();
        }

        return optimalPackets;
    }
}
