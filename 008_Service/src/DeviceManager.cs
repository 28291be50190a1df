/*
 * Runs maintenance and diagnostic commands against devices through controllers looked up in an
 * injected record collection, and turns each failed or unexpected reply into a DeviceException
 * carrying a typed error. Most public methods follow the same shape. They pick the controller for
 * the target from _controllers and build a channel or message header with DeviceProtocolHelpers.
 * They then await the command's completion, check its status, and record results on the target's
 * Trace, LastStatus or LastErrorMessage before throwing. Some calls go through
 * TaskRunner.RetryAsync and the rest make a single attempt. The class keeps no state of its own
 * besides the collection; everything else is written onto the objects passed in.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Generated;
using Oblania.Controller.Controller;

public class DeviceManager : IMembershipService
{
    /// <summary>
    /// Indexed by device, group, child, chunk, context or record to get the controller that talks
    /// to that target; every command below looks it up again rather than caching it.
    /// </summary>
    private IRecordCollection _controllers;

    public DeviceManager(IRecordCollection controllers)
    {
        _controllers = controllers;
    }

    /// <summary>
    /// Opens a session, corrects the node's address if it disagrees, then requests a join; any
    /// failed step leads to an info query and always ends in an exception.
    /// </summary>
    public async Task Ban(Device device)
    {
        // Only networked devices are handled; others are rejected before any controller traffic.
        if (!device.IsNetworked)
        {
            throw new Exception(ResourceStrings.GetString(27288));
        }
        DeviceChannel channel = DeviceProtocolHelpers.ToDeviceKey(device);
        MessageHeader message = DeviceProtocolHelpers.ToDeviceMessage(device);
        // Set by any failed step; it gates the join and selects the final error path.
        bool failed = false;

        DeviceSession session = await TaskRunner.RetryAsync(_controllers[device], () => _controllers[device].OpenSession(channel), 3, 0);
        if (ResponseStatus.IsSuccess(session))
        {
            uint address = session.Payload.Identity.Address;
            // The address the node reports is compared with the one stored on the device;
            // SetAddress is sent only when they differ, so a matching node skips straight to the
            // join.
            if (address != device.NetworkAddress)
            {
                var assigned = await TaskRunner.RetryAsync(_controllers[device], () => _controllers[device].SetAddress(channel, device.NetworkAddress), 3, 0);
                if (ResponseStatus.IsFailure(assigned))
                {
                    device.LastErrorMessage = ResourceStrings.GetString(27383);
                    device.LastStatus = assigned.Status;
                    failed = true;
                }
            }
        }
        else
        {
            device.LastErrorMessage = ResourceStrings.GetString(27328);
            device.LastStatus = session.Status;
            failed = true;
        }

        // The join is attempted only if the session opened and any address change succeeded.
        if (!failed)
        {
            var joined = await TaskRunner.RetryAsync(_controllers[device], () => _controllers[device].RequestJoin(message, null), 3, 0);
            if (ResponseStatus.IsFailure(joined))
            {
                device.LastErrorMessage = ResourceStrings.GetString(27181);
                device.LastStatus = joined.Status;
                failed = true;
            }
        }

        // On failure the device is probed once more. If it still answers, the exception keeps the
        // LastErrorMessage and LastStatus from the step that failed. If it does not answer, both
        // are overwritten with the probe's result.
        if (failed)
        {
            ChannelRequest info = await TaskRunner.RetryAsync(_controllers[device], () => _controllers[device].QueryInfo(channel), 3, 0);
            if (ResponseStatus.IsSuccess(info))
            {
                throw new DeviceException(new Envelope<Device>(device, ""));
            }
            device.LastErrorMessage = ResourceStrings.GetString(27189);
            device.LastStatus = info.Status;
            throw new DeviceException(new CommandFailedError<Device>(device, ResourceStrings.GetString(24631), info.Status.ToString()));
        }
    }

    /// <summary>
    /// Reads the operating mode from register 1 and writes register 1 with an empty payload. It
    /// then reads the mode again and requires the device to end in Application mode.
    /// </summary>
    public async Task Invite(ChunkDescriptor chunk)
    {
        // Chunks that do not support mode queries, or have no connection, are skipped silently
        // rather than treated as errors.
        if (!chunk.SupportsModeQuery || chunk.Connection == null)
        {
            return;
        }

        var modeRead = _controllers[chunk].ReadRegister(DeviceProtocolHelpers.ToDeviceMessage(chunk), 1, null);
        await modeRead.Completion;
        if (ResponseStatus.IsFailure(modeRead))
        {
            throw new DeviceException(new CommandFailedError<Device>(chunk, ResourceStrings.GetString(27166), modeRead.Status.ToString()));
        }
        // The first value of the register reply is cast to OperatingMode and stored on the trace
        // before the write, so the write-phase checks use the pre-write mode.
        chunk.Trace.Mode = (LampProtocol.OperatingMode)modeRead.Data.Values[0];

        var modeWrite = _controllers[chunk].WriteRegister(DeviceProtocolHelpers.ToDeviceMessage(chunk), 1, new byte[0]);
        await modeWrite.Completion;
        // The Bootloader check uses the mode read before the write and runs before the write's own
        // status check. A device already in Bootloader therefore reports UnsupportedModeError even
        // if the write also failed.
        if (chunk.Trace.Mode == LampProtocol.OperatingMode.Bootloader)
        {
            throw new DeviceException(new UnsupportedModeError<Device>(chunk, ""));
        }
        if (ResponseStatus.IsFailure(modeWrite))
        {
            throw new DeviceException(new CommandFailedError<Device>(chunk, ResourceStrings.GetString(27236), modeWrite.Status.ToString()));
        }

        // The mode is re-read to confirm the state after the write; the trace ends up holding this
        // second value.
        var modeCheck = _controllers[chunk].ReadRegister(DeviceProtocolHelpers.ToDeviceMessage(chunk), 1, null);
        await modeCheck.Completion;
        if (ResponseStatus.IsFailure(modeCheck))
        {
            throw new DeviceException(new CommandFailedError<Device>(chunk, ResourceStrings.GetString(27166), modeCheck.Status.ToString()));
        }
        chunk.Trace.Mode = (LampProtocol.OperatingMode)modeCheck.Data.Values[0];
        // Mode checks run in a fixed order. Bootloader gives UnsupportedModeError, and Updating or
        // UpdatePending give TransitionalModeError. Any other non-Application value gives
        // DeviceErrorResult.
        if (chunk.Trace.Mode == LampProtocol.OperatingMode.Bootloader)
        {
            throw new DeviceException(new UnsupportedModeError<Device>(chunk, ""));
        }
        if (chunk.Trace.Mode == LampProtocol.OperatingMode.Updating || chunk.Trace.Mode == LampProtocol.OperatingMode.UpdatePending)
        {
            throw new DeviceException(new TransitionalModeError<Device>(chunk, ""));
        }
        if (chunk.Trace.Mode != LampProtocol.OperatingMode.Application)
        {
            throw new DeviceException(new DeviceErrorResult<Device>(chunk));
        }
    }

    /// <summary>
    /// Performs the same read, write and re-read sequence as Invite, but addresses the target with
    /// a sensor message and pauses before confirming.
    /// </summary>
    public async Task Unenroll(CacheContext context)
    {
        // Contexts without reset support, or without a connection, return without sending
        // anything.
        if (!context.SupportsReset || context.Connection == null)
        {
            return;
        }

        var modeRead = _controllers[context].ReadRegister(DeviceProtocolHelpers.ToSensorMessage(context), 1, null);
        await modeRead.Completion;
        if (ResponseStatus.IsFailure(modeRead))
        {
            throw new DeviceException(new CommandFailedError<Device>(context, ResourceStrings.GetString(27166), modeRead.Status.ToString()));
        }
        context.Trace.Mode = (LampProtocol.OperatingMode)modeRead.Data.Values[0];

        var modeWrite = _controllers[context].WriteRegister(DeviceProtocolHelpers.ToSensorMessage(context), 1, new byte[0]);
        await modeWrite.Completion;
        if (context.Trace.Mode == LampProtocol.OperatingMode.Bootloader)
        {
            throw new DeviceException(new UnsupportedModeError<Device>(context, ""));
        }
        if (ResponseStatus.IsFailure(modeWrite))
        {
            throw new DeviceException(new CommandFailedError<Device>(context, ResourceStrings.GetString(27236), modeWrite.Status.ToString()));
        }

        // Waits two seconds after the write before re-reading register 1, giving the device time
        // to settle before its mode is judged.
        await Task.Delay(2000);

        var modeCheck = _controllers[context].ReadRegister(DeviceProtocolHelpers.ToSensorMessage(context), 1, null);
        await modeCheck.Completion;
        if (ResponseStatus.IsFailure(modeCheck))
        {
            throw new DeviceException(new CommandFailedError<Device>(context, ResourceStrings.GetString(27166), modeCheck.Status.ToString()));
        }
        context.Trace.Mode = (LampProtocol.OperatingMode)modeCheck.Data.Values[0];
        if (context.Trace.Mode == LampProtocol.OperatingMode.Bootloader)
        {
            throw new DeviceException(new UnsupportedModeError<Device>(context, ""));
        }
        if (context.Trace.Mode == LampProtocol.OperatingMode.Updating || context.Trace.Mode == LampProtocol.OperatingMode.UpdatePending)
        {
            throw new DeviceException(new TransitionalModeError<Device>(context, ""));
        }
        if (context.Trace.Mode != LampProtocol.OperatingMode.Application)
        {
            throw new DeviceException(new DeviceErrorResult<Device>(context));
        }
    }

    /// <summary>
    /// Checks group power first, then walks the children in SortOrder. It reads firmware info and
    /// either RAM diagnostics or a hub status register, collecting every child that reports a
    /// fault.
    /// </summary>
    public async Task Enroll(DeviceGroup group)
    {
        // The group's fault state is cleared up front, so a previous run's result does not linger
        // if this run succeeds.
        group.SetFaulted(false);
        if (DeviceVersionExtensions.ZoneMeetsV1_9Flag(group))
        {
            // Power is queried only for zones passing ZoneMeetsV1_9Flag. Level and brownout are
            // examined only when the AC magnitude status is valid. A successful reply with an
            // invalid AC status leaves both the level and HasException as they were.
            var power = _controllers[group].GetPowerStatus(DeviceProtocolHelpers.ToButtonMessage(group, false, 65535, 65535));
            await power.Completion;
            if (ResponseStatus.IsSuccess(power))
            {
                if (power.Power.AcStatus == LampProtocol.AcMagnitudeStatus.AcMagnitudeStatusValid)
                {
                    group.Trace.PowerLevel = power.Power.Level;
                    if (power.Power.Brownout == LampProtocol.BrownoutStatus.EBrownoutStatusBrownoutDetected)
                    {
                        group.Trace.DiagAlert = DiagAlerts.LowVoltageDetected;
                        group.HasException = true;
                        // A brownout aborts before any child is queried; the error carries no
                        // child set.
                        throw new DeviceException(new TypedErrorDetail<DeviceGroup>(group, "", null));
                    }
                    group.HasException = false;
                }
            }
            else
            {
                group.Trace.DiagAlert = DiagAlerts.PowerSupply;
                throw new DeviceException(new CommandFailedError<Device>(group, ResourceStrings.GetString(27210), power.Status.ToString()));
            }
        }

        group.Trace.DiagnosticLog = "";
        var faulted = new HashSet<ChildDevice>();
        // Children are visited in SortOrder, and each one's fault state and diagnostic log are
        // reset before it is queried.
        foreach (ChildDevice child in group.Children.OrderBy(c => c.SortOrder))
        {
            child.SetFaulted(false);
            child.Trace.DiagnosticLog = "";

            var info = _controllers[child].QueryInfo(DeviceProtocolHelpers.ToLightMessage(child));
            await info.Completion;
            // An info failure throws at once, so children later in the order are not examined and
            // the faulted set gathered so far is not reported.
            if (info.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
            {
                child.FirmwareVersion = info.Info.FirmwareVariant.ToString();
            }
            else
            {
                child.LastStatus = info.Status;
                child.Trace.DiagAlert = DiagAlerts.CantCommunicate;
                throw new DeviceException(new CommandFailedError<Device>(child, ResourceStrings.GetString(24631), info.Status.ToString()));
            }

            uint statusAddress = 0u;
            uint counterAddress = 0u;
            uint faultAddress = 0u;
            bool hasMemoryMap = false;
            // The firmware variant string chooses between two RAM layouts. Each model family uses
            // one address triple for the alternate layout and another otherwise.
            bool alternateLayout = child.FirmwareVersion == ResourceStrings.GetString(27041);
            // Models are matched by case-insensitive substring. The first family is tested first,
            // so a name matching both families uses the first set of addresses. Names matching
            // neither fall through to the hub register path.
            if (StringExtensions.ContainsIgnoreCase(child.ModelName, ResourceStrings.GetString(27218)))
            {
                statusAddress = alternateLayout ? 536872140u : 536867576u;
                counterAddress = alternateLayout ? 536872128u : 536867564u;
                faultAddress = alternateLayout ? 536872156u : 536867592u;
                hasMemoryMap = true;
            }
            else if (StringExtensions.ContainsIgnoreCase(child.ModelName, ResourceStrings.GetString(27071))
                || StringExtensions.ContainsIgnoreCase(child.ModelName, ResourceStrings.GetString(27022)))
            {
                statusAddress = alternateLayout ? 536872094u : 536867530u;
                counterAddress = alternateLayout ? 536872080u : 536867516u;
                faultAddress = alternateLayout ? 536872112u : 536867548u;
                hasMemoryMap = true;
            }

            if (hasMemoryMap)
            {
                // Reads 2, 8 and 4 bytes of application RAM at the status, counter and fault
                // addresses, awaiting each read before sending the next.
                var statusRead = _controllers[child].ReadMemory(DeviceProtocolHelpers.ToLightMessage(child), statusAddress, 2, new byte[1], LampProtocol.ERamAction.ERamActionReadApplicationRam);
                await statusRead.Completion;
                var counterRead = _controllers[child].ReadMemory(DeviceProtocolHelpers.ToLightMessage(child), counterAddress, 8, new byte[1], LampProtocol.ERamAction.ERamActionReadApplicationRam);
                await counterRead.Completion;
                var faultRead = _controllers[child].ReadMemory(DeviceProtocolHelpers.ToLightMessage(child), faultAddress, 4, new byte[1], LampProtocol.ERamAction.ERamActionReadApplicationRam);
                await faultRead.Completion;

                if (ResponseStatus.IsSuccess(statusRead) && ResponseStatus.IsSuccess(counterRead) && ResponseStatus.IsSuccess(faultRead))
                {
                    // The counter block is decoded as four 16-bit values at offsets 0, 2, 4 and 6,
                    // in host byte order. For example, faultFlags 0, status 5 and counters 1, 2,
                    // 3, 4 append "0,5,1,2,3,4," to the log.
                    ushort status = BitConverter.ToUInt16(statusRead.Memory.Bytes, 0);
                    ushort counter0 = BitConverter.ToUInt16(counterRead.Memory.Bytes, 0);
                    ushort counter1 = BitConverter.ToUInt16(counterRead.Memory.Bytes, 2);
                    ushort counter2 = BitConverter.ToUInt16(counterRead.Memory.Bytes, 4);
                    ushort counter3 = BitConverter.ToUInt16(counterRead.Memory.Bytes, 6);
                    uint faultFlags = BitConverter.ToUInt32(faultRead.Memory.Bytes, 0);
                    child.Trace.DiagnosticLog += faultFlags.ToString() + ',' + status.ToString() + ',' + counter0.ToString() + ',' + counter1.ToString() + ',' + counter2.ToString() + ',' + counter3.ToString() + ',';
                    // Any non-zero fault word marks the child and adds it to the faulted set; the
                    // loop continues so that all children are checked before reporting.
                    if (faultFlags != 0u)
                    {
                        child.Trace.DiagAlert = DiagAlerts.LowVoltageDetected;
                        child.HasException = true;
                        faulted.Add(child);
                    }
                    continue;
                }

                // Picks the first non-success status in the order status, counter, fault, and
                // otherwise falls back to the fault read's status. That status is then recorded
                // and thrown.
                OblaniaStatus failedStatus;
                if (statusRead.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
                {
                    failedStatus = statusRead.Status;
                }
                else if (counterRead.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
                {
                    failedStatus = counterRead.Status;
                }
                else
                {
                    failedStatus = faultRead.Status;
                }
                child.LastStatus = failedStatus;
                child.Trace.DiagAlert = DiagAlerts.CantCommunicate;
                throw new DeviceException(new CommandFailedError<Device>(child, ResourceStrings.GetString(27037), failedStatus.ToString()));
            }
            else if (DeviceVersionExtensions.HubMeetsV1_9E(child))
            {
                var hub = _controllers[child].ReadRegister(DeviceProtocolHelpers.ToLightMessage(child), 0, null);
                await hub.Completion;
                if (hub.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
                {
                    ushort errorCount = hub.HubStatus.ErrorCount;
                    ushort errorCode = hub.HubStatus.LastError.Code;
                    byte errorModule = hub.HubStatus.LastError.Module;
                    ushort errorLine = hub.HubStatus.LastError.Line;
                    byte errorSeverity = hub.HubStatus.LastError.Severity;
                    bool faultDetected = hub.HubStatus.FaultDetected;
                    // Logs the fault flag, error count and the last error's code, module, line and
                    // severity as one comma-terminated record, for example "True,3,17,2,140,1,".
                    child.Trace.DiagnosticLog += faultDetected.ToString() + ',' + errorCount.ToString() + ',' + errorCode.ToString() + ',' + errorModule.ToString() + ',' + errorLine.ToString() + ',' + errorSeverity.ToString() + ',';
                    if (faultDetected)
                    {
                        child.Trace.DiagAlert = DiagAlerts.LowVoltageDetected;
                        child.HasException = true;
                        faulted.Add(child);
                    }
                    else
                    {
                        child.HasException = false;
                    }
                }
                else
                {
                    child.LastStatus = hub.Status;
                    child.Trace.DiagAlert = DiagAlerts.CantCommunicate;
                    throw new DeviceException(new CommandFailedError<Device>(child, ResourceStrings.GetString(27118), hub.Status.ToString()));
                }
            }
        }

        // All faulted children are reported together in one exception, after every child has been
        // read.
        if (faulted.Count != 0)
        {
            throw new DeviceException(new TypedErrorDetail<DeviceGroup>(group, "", faulted));
        }
    }

    /// <summary>
    /// Rejects a group whose children mix hub versions in a conflicting way. It throws only when
    /// some child is in the 1.7 to 1.9 range and either the zone fails ZoneMeetsV1_7E or some child
    /// is below the 1.7 minimum.
    /// </summary>
    public void Suspend(DeviceGroup group)
    {
        bool withinRange = false;
        bool belowMinimum = false;
        // A group with no children passes without any version checks.
        if (group.Children.Count() != 0)
        {
            bool zoneOutdated = !DeviceVersionExtensions.ZoneMeetsV1_7E(group);
            foreach (ChildDevice child in group.Children)
            {
                if (DeviceVersionExtensions.HubWithinV1_7To1_9(child))
                {
                    withinRange = true;
                }
                if (!DeviceVersionExtensions.HubMeetsV1_7Min(child))
                {
                    belowMinimum = true;
                }
            }
            if (withinRange)
            {
                if (zoneOutdated || belowMinimum)
                {
                    throw new DeviceException(new VersionConflictError<Device>(group, ""));
                }
            }
        }
    }

    /// <summary>
    /// Feeds the gateway channel (unless SkipGateway is set) and every device into a
    /// ConnectivityAnalyzer, analyses them, and writes each device's connectivity to its trace.
    /// </summary>
    public async Task Expel(AddressRecord record)
    {
        var analyzer = new ConnectivityAnalyzer(_controllers[record]);
        if (!record.Settings.SkipGateway)
        {
            await analyzer.AddEntryAsync(_controllers[record].GetGatewayChannel());
        }
        // Every entry is added before Analyze runs, so each device's result can take all the other
        // entries into account.
        foreach (Device device in record.Devices)
        {
            await analyzer.AddEntryAsync(device);
        }
        // Analyze is synchronous and is run on the thread pool so the caller's context is not
        // blocked.
        await Task.Run(() => analyzer.Analyze());
        foreach (Device device in record.Devices)
        {
            NetworkConnectivity connectivity = analyzer.GetConnectivity(device);
            device.Trace.NetworkConnectivity = connectivity;
            if (connectivity == NetworkConnectivity.NoConnection)
            {
                // Only NoConnection raises the Neighbor alert; other connectivity values are
                // stored without changing the alert.
                device.Trace.DiagAlert = DiagAlerts.Neighbor;
            }
        }
    }

    public async Task AssignRoles(Device device, ItemGroup group, List<ushort> proxyIds)
    {
        await AssignRoles(device, group.NetworkAddress, proxyIds);
    }

    /// <summary>
    /// Sends the node index over the network interface and appends each returned neighbour id and
    /// priority to the trace's neighbour table. Connectivity is downgraded according to the
    /// priorities of neighbours listed in proxyIds.
    /// </summary>
    public async Task AssignRoles(Device device, ushort nodeIndex, List<ushort> proxyIds)
    {
        device.Trace.NeighborTable += ResourceStrings.GetString(27125) + nodeIndex + ResourceStrings.GetString(27087);
        var neighbors = _controllers[device].SendNodeIndex(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_NETWORK), nodeIndex);
        await neighbors.Completion;
        if (neighbors.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
        {
            for (int i = 0; i < neighbors.Neighbors.Count; i++)
            {
                device.Trace.NeighborTable += neighbors.Neighbors.Ids[i] + ResourceStrings.GetString(27087) + neighbors.Neighbors.Priorities[i] + ResourceStrings.GetString(27087);
                // Only neighbours listed in proxyIds affect connectivity. Priority 2 or more
                // forces NoConnection with a Neighbor alert, and priority 1 gives Degraded unless
                // NoConnection is already set. For example, with proxyIds [5], neighbours [5, 7]
                // and priorities [1, 3], the device becomes Degraded because id 7 is only logged.
                if (proxyIds.Contains(neighbors.Neighbors.Ids[i]))
                {
                    if (neighbors.Neighbors.Priorities[i] >= 2)
                    {
                        device.Trace.NetworkConnectivity = NetworkConnectivity.NoConnection;
                        device.Trace.DiagAlert = DiagAlerts.Neighbor;
                    }
                    else if (neighbors.Neighbors.Priorities[i] > 0 && device.Trace.NetworkConnectivity != NetworkConnectivity.NoConnection)
                    {
                        device.Trace.NetworkConnectivity = NetworkConnectivity.Degraded;
                    }
                }
            }
        }
        else
        {
            throw new DeviceException(new CommandFailedError<Device>(device, ResourceStrings.GetString(27085), neighbors.Status.ToString()));
        }
    }

    /// <summary>
    /// Returns false for hubs that fail HubHasNoConflicts without contacting them. Otherwise it
    /// reads one byte of RAM value 18 with retries and returns true only when that byte is 1 or 2.
    /// </summary>
    public async Task<bool> IsMember(ChildDevice child)
    {
        if (!DeviceVersionExtensions.HubHasNoConflicts(child))
        {
            return false;
        }
        var ram = await TaskRunner.RetryAsync(_controllers[child], () => _controllers[child].GetRamValue(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(child)), 18, 1), 3, 0);
        if (ram.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.OblaniaStatusCodeSuccess)
        {
            byte value = ram.Ram.Data[0];
            return value == 1 || value == 2;
        }
        throw new DeviceException(new CommandFailedError<Device>(child, ResourceStrings.GetString(27100), ram.Status.ToString()));
    }

    /// <summary>
    /// Connects over the network interface for networked devices and directly by device key
    /// otherwise. The completion is awaited, but its status is not inspected.
    /// </summary>
    public async Task Promote(Device device)
    {
        if (device.IsNetworked)
        {
            var networked = _controllers[device].Connect(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(device), 65535, 65535, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_NETWORK));
            await networked.Completion;
        }
        else
        {
            var direct = _controllers[device].Connect(DeviceProtocolHelpers.ToDeviceKey(device));
            await direct.Completion;
        }
    }

    /// <summary>
    /// Identifies the first DeviceItem on channel (0, 0), then each reachable device that is
    /// neither a NewDeviceRecord nor a DeviceItem on its own key. The first failure throws and
    /// stops the remaining devices.
    /// </summary>
    public async Task Demote(AddressRecord record)
    {
        Device item = record.AllDevices.FirstOrDefault(d => d is DeviceItem);
        if (item != null)
        {
            await SendCommand(_controllers[record], item, new DeviceChannel(0, 0UL));
        }
        foreach (Device device in record.AllDevices.Where(d => d.IsReachable && !(d is NewDeviceRecord) && !(d is DeviceItem)))
        {
            await SendCommand(_controllers[record], device, DeviceProtocolHelpers.ToDeviceKey(device));
        }
    }

    /// <summary>
    /// A single Identify on the device key, retried through TaskRunner.RetryAsync, with a failure
    /// reported as CommandFailedError.
    /// </summary>
    public async Task Reinstate(Device device)
    {
        DeviceResult2 result = await TaskRunner.RetryAsync(_controllers[device], () => _controllers[device].Identify(DeviceProtocolHelpers.ToDeviceKey(device)), 3, 0);
        if (ResponseStatus.IsFailure(result))
        {
            throw new DeviceException(new CommandFailedError<Device>(device, ResourceStrings.GetString(26927), result.Status.ToString()));
        }
    }

    /// <summary>
    /// A single Identify attempt on the given channel with no retry; the error text uses only the
    /// raw status code.
    /// </summary>
    private async Task SendCommand(DeviceController controller, Device device, DeviceChannel channel)
    {
        DeviceResponse response = await controller.Identify(channel);
        if (ResponseStatus.IsFailure(response))
        {
            throw new DeviceException(new CommandFailedError<Device>(device, ResourceStrings.GetString(26918), response.Status.oblaniaStatus.ToString()));
        }
    }

    /// <summary>
    /// Dispatches on runtime type. A ChildDevice is read directly, a DeviceGroup reads each child
    /// in turn and stops at the first exception, and other devices are ignored.
    /// </summary>
    public async Task Activate(Device device)
    {
        if (device is ChildDevice)
        {
            await ReadStatus(device as ChildDevice);
        }
        else if (device is DeviceGroup)
        {
            foreach (ChildDevice child in (device as DeviceGroup).Children)
            {
                await ReadStatus(child);
            }
        }
    }

    private async Task ReadStatus(ChildDevice child)
    {
        StatusResponse status = (StatusResponse)await _controllers[child].GetStatus(DeviceProtocolHelpers.ToLightMessage(child));
        // Throws only when the status read succeeds and bit value 2 of the state flags is set; a
        // failed status read does not throw here.
        if (ResponseStatus.IsSuccess(status) && ((int)status.State.Flags & 2) > 0)
        {
            throw new DeviceException(new StatusFlagError<ChildDevice>(child));
        }
    }

    /// <summary>
    /// Runs only for luminaires whose ChildDevice form passes the V1_15 feature check; all other
    /// devices return without any traffic.
    /// </summary>
    public async Task Deactivate(Device device)
    {
        if (device.DeviceType != DeviceTypes.Luminaire || !DeviceVersionExtensions.DeviceSupportsV1_15Features(device as ChildDevice))
        {
            return;
        }
        DeviceResponse diagnostics = await _controllers[device].GetDiagnostics(DeviceProtocolHelpers.ToDeviceKey(device));
        // Only the low six bits of the fault flags count. For example, flags 64 give 64 & 63 = 0
        // and do not throw, while 65 gives 1 and throws DiagnosticFlagsError carrying the full
        // flag word.
        if (ResponseStatus.IsSuccess(diagnostics) && ((diagnostics as DiagnosticsResponse).FaultFlags & 63u) > 0u)
        {
            throw new DeviceException(new DiagnosticFlagsError<Device>(device, (diagnostics as DiagnosticsResponse).FaultFlags));
        }
        if (!ResponseStatus.IsSuccess(diagnostics))
        {
            throw new DeviceException(new CommandFailedError<Device>(device, ResourceStrings.GetString(26890), diagnostics.Status.ToString()));
        }
    }
}
