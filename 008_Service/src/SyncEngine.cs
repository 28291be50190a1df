/*
 * Runs device updates through the controller and reports their progress. ProcessDevicesAsync looks
 * up the hardware kinds of one device, starts one transfer per kind and waits for each with
 * PollStatusAsync. ProcessDefaultAsync and ProcessMultipleAsync instead open a channel session and
 * send one table update per registry entry, in order. Every run polls its transfer every two
 * seconds and stops at the first transfer that ends with an error status. It checks the cancel
 * token before each step and once more at the end, so a cancel reports Paused and returns false.
 * The registry, project and parallel flag given at construction are shared by all calls.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using HardwareType = LampProtocol.HardwareType;

/// <summary>
/// 장치 데이터 업데이트 처리
/// </summary>
public class SyncEngine
{
    /// <summary>
    /// 업데이트 대상 종류
    /// </summary>
    public enum ProcessMode
    {
        /// <summary>
        /// No filtering: every kind returned for the device is updated.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Updates only EXTENDED kinds and marks each of those updates as exclusive.
        /// </summary>
        KindThreeOnly = 1,

        /// <summary>
        /// Updates only LAMP kinds.
        /// </summary>
        KindOneOnly = 2,
    }

    private readonly OblaniaController controller;

    private readonly HardwareRegistry data;

    /// <summary>
    /// Passed to every HardwareAvailability.GetHardwareTypes call, so it takes part in deciding
    /// which kinds a device gets.
    /// </summary>
    private readonly bool doParallel;

    /// <summary>
    /// Attached to every log entry this class writes.
    /// </summary>
    private Project project;

    /// <summary>
    /// May be null; it is only handed on to extended updates.
    /// </summary>
    private CountdownEvent eventHandlerCount;

    public SyncEngine(OblaniaController controller, HardwareRegistry data, bool doParallel, Project project, CountdownEvent eventHandlerCount = null)
    {
        this.controller = controller;
        this.data = data;
        this.doParallel = doParallel;
        this.project = project;
        this.eventHandlerCount = eventHandlerCount;
    }

    /// <summary>
    /// 장치 업데이트 처리
    /// </summary>
    /// <param name="item">대상 장치</param>
    /// <param name="progress">업데이트 진행 상황 리포터</param>
    /// <param name="cancelToken">업데이트 취소 토큰</param>
    /// <returns>업데이트 성공 여부</returns>
    public async Task<bool> ProcessDevicesAsync(Device item, IProgress<DeviceDescriptor> progress, CancellationToken cancelToken, bool isForced = false, OblaniaController service = null, ProcessMode mode = ProcessMode.Default)
    {
        // The key's Id, not item.Id, labels each kind's progress and the final Completed report.
        DeviceChannel key = DeviceProtocolHelpers.ToDeviceKey(item);
        List<HardwareType> kinds = HardwareAvailability.GetHardwareTypes(item, this.data, this.controller.GetDefaultChannel(), this.doParallel);
        // Counts only the kinds that reach polling and gives each one its slot in the overall
        // percentage.
        int index = 0;

        foreach (HardwareType kind in kinds)
        {
            // Checked before each kind starts; a transfer that is already running is cancelled
            // inside PollStatusAsync instead.
            if (cancelToken.IsCancellationRequested)
            {
                progress.Report(new DeviceDescriptor(item.Id, HardwareType.HUB, 0, SyncState.Paused, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null));
                this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30477) + item.Id + ResourceStrings.Get(30493), this.project, item);
                return false;
            }

            // Skipped kinds start no transfer and do not advance index.
            if ((mode == ProcessMode.KindThreeOnly && kind != HardwareType.EXTENDED) || (mode == ProcessMode.KindOneOnly && kind != HardwareType.LAMP))
            {
                continue;
            }

            TransferOperation operation;
            switch (kind)
            {
                case HardwareType.LAMP:
                    // A forced lamp update with a given service goes through that service on a
                    // channel with a zero second value. Without a service, it sends the HUB entry
                    // at address 0 through the encoded path instead of the device's own lamp
                    // entry.
                    if (isForced)
                    {
                        if (service != null)
                        {
                            operation = this.StartLampOperation(service, item, true);
                        }
                        else
                        {
                            DeviceEntry entry = this.data.FindEntryByAddress(HardwareType.LAMP, LampProtocol.DeviceType.HUB, 0);
                            this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30598) + item.Id + ResourceStrings.Get(30699) + item.DisplayAddress + ResourceStrings.Get(27410) + FormatHelper.Format(entry.Key.Identifier), this.project, item);
                            operation = this.controller.StartEncodedUpdate(new PayloadEncoder(this.controller), this.data.ResolveDevicePath(entry.Device));
                        }
                    }
                    else
                    {
                        operation = this.StartLampOperation(this.controller, item, isForced);
                    }
                    break;

                case HardwareType.EXTENDED:
                    // The extended update is exclusive only in KindThreeOnly mode.
                    operation = this.StartExtendedOperation(item, isForced, mode == ProcessMode.KindThreeOnly);
                    break;

                case HardwareType.GROUP:
                    operation = this.StartGroupOperation(item, isForced);
                    break;

                default:
                    // Any other kind returned for the device, such as HUB or TABLE, stops the run
                    // with an exception.
                    throw new NotSupportedException();
            }

            // PollStatusAsync also returns true after it cancels a transfer, so a cancel is only
            // caught by the next token check.
            bool succeeded = await this.PollStatusAsync(operation, progress, key.Id, kind, index++, kinds.Count, cancelToken);
            if (!succeeded)
            {
                return false;
            }

            this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30481) + kind + ResourceStrings.Get(30578) + key.Id + ResourceStrings.Get(30533), this.project, item);
        }

        // Catches a cancel that PollStatusAsync absorbed during the last kind, so the run ends as
        // Paused rather than Completed.
        if (cancelToken.IsCancellationRequested)
        {
            progress.Report(new DeviceDescriptor(item.Id, HardwareType.HUB, 0, SyncState.Paused, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null));
            this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30477) + item.Id + ResourceStrings.Get(30493), this.project, item);
            return false;
        }

        // Reached only when every selected kind ended without an error status and no cancel was
        // requested.
        DeviceDescriptor report = new DeviceDescriptor(key.Id, HardwareType.HUB, 0, SyncState.Completed, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null);
        progress.Report(report);
        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30383) + key.Id + ResourceStrings.Get(26714), this.project, item);
        return true;
    }

    public async Task<bool> ProcessDefaultAsync(DeviceChannel key, IProgress<DeviceDescriptor> progress, CancellationToken cancelToken)
    {
        return await this.ProcessTargetsAsync(key, progress, cancelToken, this.data.GetAllEntries());
    }

    public async Task<bool> ProcessMultipleAsync(DeviceChannel key, IProgress<DeviceDescriptor> progress, CancellationToken cancelToken, IEnumerable<Device> items)
    {
        return await this.ProcessTargetsAsync(key, progress, cancelToken, this.BuildTargetSet(items));
    }

    /// <summary>
    /// Collects the registry entries needed for the given devices. The set drops repeats, as judged
    /// by DeviceEntry equality, so an entry shared by several devices or children is updated once.
    /// </summary>
    internal ISet<DeviceEntry> BuildTargetSet(IEnumerable<Device> items)
    {
        ISet<DeviceEntry> targets = new HashSet<DeviceEntry>();
        List<HardwareType> kinds;
        foreach (Device item in items)
        {
            kinds = HardwareAvailability.GetHardwareTypes(item, this.data, this.controller.GetDefaultChannel(), this.doParallel);
            foreach (HardwareType kind in kinds)
            {
                // A GROUP kind adds one entry per child instead of one for the group, so the item
                // must be a DeviceGroup.
                if (kind == HardwareType.GROUP)
                {
                    foreach (ChildDevice child in (item as DeviceGroup).Children)
                    {
                        targets.Add(this.data.FindEntry(kind, child));
                    }
                    continue;
                }

                targets.Add(this.data.FindEntry(kind, item));
            }
        }

        return targets;
    }

    private async Task<bool> ProcessTargetsAsync(DeviceChannel key, IProgress<DeviceDescriptor> progress, CancellationToken cancelToken, ISet<DeviceEntry> targets)
    {
        // Waits for the session to connect before anything is logged or sent.
        ChannelSession handle = this.controller.OpenSession(key);
        await handle.ConnectTask;

        int ordinal = 0;
        // Builds one log line that covers every target. Each target contributes its identifier,
        // its version and its first RangeCount ranges as start/end pairs, joined by
        // resource-string separators.
        string summary = ResourceStrings.Get(30356);
        foreach (DeviceEntry entry in targets)
        {
            summary = summary
                + FormatHelper.Format(entry.Key.Identifier)
                + ResourceStrings.Get(25953)
                + entry.Key.Version.ToString()
                + ResourceStrings.Get(25953)
                + string.Join(ResourceStrings.Get(24785), entry.Key.Ranges.Take((int)entry.Key.RangeCount).Select(segment => segment.Start.ToString() + ResourceStrings.Get(25953) + segment.End.ToString()))
                + ResourceStrings.Get(28044);
        }

        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, summary, this.project, null);

        // The set is enumerated again without changes, so each entry's ordinal follows the order
        // just logged.
        foreach (DeviceEntry currentNode in targets)
        {
            if (cancelToken.IsCancellationRequested)
            {
                progress.Report(new DeviceDescriptor(key.Id, HardwareType.HUB, 0, SyncState.Paused, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null));
                this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30454) + key.Id + ResourceStrings.Get(30493), this.project, null);
                return false;
            }

            // The ordinal goes to the device as encoded text, so three targets send "0", "1" and
            // "2" in turn.
            TransferOperation operation = this.controller.StartTableUpdate(key, this.data.ResolveDevicePath(currentNode.Device), DeviceEncoder.Encode(ordinal.ToString()));
            // Each entry takes an equal share of the percentage: with 4 targets, the second entry
            // runs from 25 to 50.
            bool succeeded = await this.PollStatusAsync(operation, progress, key.Id, HardwareType.TABLE, ordinal, targets.Count, cancelToken);
            if (!succeeded)
            {
                return false;
            }

            ordinal++;
        }

        if (cancelToken.IsCancellationRequested)
        {
            progress.Report(new DeviceDescriptor(key.Id, HardwareType.HUB, 0, SyncState.Paused, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null));
            this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30454) + key.Id + ResourceStrings.Get(30493), this.project, null);
            return false;
        }

        // Unlike ProcessDevicesAsync, the final report here has kind TABLE and sets 100
        // explicitly.
        progress.Report(new DeviceDescriptor(key.Id, HardwareType.TABLE, 100, SyncState.Completed, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null));
        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30454) + key.Id + ResourceStrings.Get(30419), this.project, null);
        return true;
    }

    private TransferOperation StartLampOperation(OblaniaController service, Device item, bool isForced)
    {
        DeviceEntry entry = this.data.FindEntry(HardwareType.LAMP, item);
        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30598) + item.Id + ResourceStrings.Get(30699) + item.DisplayAddress + ResourceStrings.Get(27410) + FormatHelper.Format(entry.Key.Identifier), this.project, item);
        // byte.Parse needs SlotNumber to be a decimal number from 0 to 255; otherwise it throws
        // before any update starts.
        return service.StartLampUpdate(this.ResolveChannel(item, isForced), this.data.ResolveDevicePath(entry.Device), byte.Parse(item.SlotNumber));
    }

    private TransferOperation StartExtendedOperation(Device item, bool isForced, bool exclusive)
    {
        DeviceEntry entry = this.data.FindEntry(HardwareType.EXTENDED, item);
        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30692) + item.Id + ResourceStrings.Get(30699) + (item as ExtendedDevice).ExtendedAddress + ResourceStrings.Get(27410) + FormatHelper.Format(entry.Key.Identifier), this.project, item);
        // The item must be an ExtendedDevice whose ExtendedSlotNumber parses as a byte, or the
        // call throws before the update starts.
        return this.controller.StartExtendedUpdate(this.ResolveChannel(item, isForced), this.data.ResolveDevicePath(entry.Device), byte.Parse((item as ExtendedDevice).ExtendedSlotNumber), this.eventHandlerCount, exclusive);
    }

    private TransferOperation StartGroupOperation(Device item, bool isForced)
    {
        // Paths of every GROUP device in the registry are sent, not only those tied to this item.
        List<string> paths = this.data.GetDevices(HardwareType.GROUP).Select(node => this.data.ResolveDevicePath(node)).ToList();
        this.LogGroupAddresses(item, paths.Count > 0 ? paths[0] : ResourceStrings.Get(30661));
        return this.controller.StartGroupUpdate(this.ResolveChannel(item, isForced), paths);
    }

    private void LogGroupAddresses(Device item, string path)
    {
        string addresses = "";
        foreach (KeyValuePair<string, List<int>> pair in HardwareAvailability.GroupAddressesByKey(item as DeviceGroup))
        {
            // Appends each key's address list as formatted ranges, followed by the key and a
            // separator.
            addresses = addresses + AddressValidator.FormatRanges(pair.Value, false, 40, false, false, "") + ResourceStrings.Get(26648) + pair.Key + ResourceStrings.Get(28044);
        }

        // First throws if the registry holds no GROUP entries.
        this.data.Logger.Write(EventCatalog.EventTypes.UPDATE_STATE, ResourceStrings.Get(30505) + item.Id + ResourceStrings.Get(30699) + addresses + ResourceStrings.Get(27410) + FormatHelper.Format(this.data.GetEntries(HardwareType.GROUP).First().Key.Identifier), this.project, item);
    }

    private DeviceChannel ResolveChannel(Device item, bool isForced)
    {
        // Without forcing, the device's own channel key is used; a forced update uses the item Id
        // with a zero second value.
        if (!isForced)
        {
            return DeviceProtocolHelpers.ToDeviceKey(item);
        }

        return new DeviceChannel(item.Id, 0ul);
    }

    /// <summary>
    /// 전송 작업이 끝날 때까지 진행 상황을 보고
    /// </summary>
    /// <returns>업데이트 성공 여부</returns>
    private async Task<bool> PollStatusAsync(TransferOperation operation, IProgress<DeviceDescriptor> progress, int itemId, HardwareType kind, int done, int total, CancellationToken cancelToken)
    {
        // One descriptor is reused for every poll, and only its progress and detail fields change
        // between reports. Its Running state is what each progress report carries while polling.
        DeviceDescriptor report = new DeviceDescriptor((ushort)itemId, kind, 0, SyncState.Running, null, ProgressCodes.STATUS_CODE.NONE, false, 0, 0, null);

        // Ended is checked before each report, so an operation that has already finished produces
        // no Running report.
        while (!operation.Ended)
        {
            if (cancelToken.IsCancellationRequested)
            {
                operation.CancelUpdate();
                // Returns true, not false, so the caller reports the cancel as Paused through its
                // own check instead of as an error.
                return true;
            }

            // Example: done 1, operation progress 50 and total 3 give (100 + 50) / 3 = 50, using
            // integer division.
            report.Address = (100 * done + operation.Progress) / total;
            // Only operations that also implement ProgressDetail add acknowledgement, delay and
            // retry data; for others these fields keep their initial values.
            ProgressDetail detail = operation as ProgressDetail;
            if (detail != null)
            {
                report.IsAcknowledged = detail.IsAcknowledged;
                report.Delay = detail.Delay;
                report.RetryCount = detail.RetryCount;
            }

            progress.Report(report);

            try
            {
                // Cancelling the token ends the wait early. The exception is swallowed so the loop
                // goes straight back to its checks and can cancel the transfer.
                await Task.Delay(2000, cancelToken);
            }
            catch (Exception)
            {
            }
        }

        // Success depends only on the status left after the operation ends; the progress values
        // reported along the way do not affect it.
        if (operation.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.NONE)
        {
            progress.Report(new DeviceDescriptor((ushort)itemId, kind, 0, SyncState.Error, operation.Status, operation.StatusCode, false, 0, 0, null));
            this.data.Logger.Write(EventCatalog.EventTypes.ERROR, ResourceStrings.Get(30247) + kind + ResourceStrings.Get(27410) + itemId + ResourceStrings.Get(30223) + operation.ErrorDetail + ResourceStrings.Get(30234) + operation.Status + ResourceStrings.Get(24622), this.project, null);
            return false;
        }

        return true;
    }
}
