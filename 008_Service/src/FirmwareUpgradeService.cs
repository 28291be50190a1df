/*
 * Checks whether a set of devices has current firmware and follows a firmware publish to its end,
 * all through one LampController addressed by a single MessageHeader. IsFirmwareUpToDateAsync
 * requests device status, builds dependency links for each device and hardware type, logs each
 * one, and passes the links to SyncEngine; the check passes when the engine returns nothing left
 * over. PublishAndWaitAsync polls the publish status and, while downloading, the redistribution
 * progress, reporting both through IProgress. GetUpgradeTargetStatusesAsync reads the upgrade
 * targets by index and collects those not in the success state.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller;
using Oblania.Utils;
using Oblania.Data;
using Oblania.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public class FirmwareUpgradeService
{
    private readonly LampController _controller;
    private readonly MessageHeader _header;
    private readonly HardwareRegistry _registry;
    private readonly SyncEngine _syncEngine;
    /// <summary>
    /// Passed to HardwareAvailability.GetHardwareTypes and decides which hardware types are checked
    /// for each device.
    /// </summary>
    private readonly bool _includeAllHardware;
    private readonly Project _project;
    /// <summary>
    /// Optional; it may be null and is attached to every progress report from PublishAndWaitAsync.
    /// </summary>
    private readonly AddressRecord _addressRecord;

    //! @brief Constructor
    public FirmwareUpgradeService(LampController pController, SyncEngine pSyncEngine, MessageHeader pHeader, HardwareRegistry pRegistry, bool pIncludeAllHardware, Project pProject, AddressRecord pAddressRecord = null)
    {
        _controller = pController;
        _header = pHeader;
        _registry = pRegistry;
        _syncEngine = pSyncEngine;
        _includeAllHardware = pIncludeAllHardware;
        _project = pProject;
        _addressRecord = pAddressRecord;
    }

    public async Task<bool> IsFirmwareUpToDateAsync(List<Device> devices)
    {
        // Status is requested for all devices at once, before any per-device work, with each
        // device converted to its protocol key.
        var deviceStatus = await _controller.RequestDeviceStatusAsync(_header, devices.Select(kdniyutoca => DeviceProtocolHelpers.ToDeviceKey(kdniyutoca)).ToList());
        await deviceStatus;

        var resultEntries = new List<DependencyLink>();

        foreach (var device in devices)
        {
            var hardwareTypes = HardwareAvailability.GetHardwareTypes(device, _registry, _controller.GetLocalChannel(), _includeAllHardware);
            // Only power adaptors are cast to ChildDevice so their strip kind is included; other
            // device types pass DeviceKind.None.
            var deviceType = DeviceEncoder.GetDeviceType(device.DeviceType,
                device.DeviceType == Oblania.Controller.Controller.DeviceTypes.PowerAdaptor ? (device as ChildDevice).PowerStripKind : DeviceKind.None);

            // An unknown device type aborts the whole check with an exception, so no partial
            // result is returned.
            if (deviceType == LampProtocol.DeviceType.Unknown)
            {
                throw new NotSupportedException();
            }

            foreach (var hardwareType in hardwareTypes)
            {
                // This text is later read with byte.Parse, so it must be a decimal number from 0
                // to 255 or the check throws.
                var address = _registry.GetAddressText(hardwareType, device);

                _registry.Logger.Log(EventCatalog.EventTypes.FirmwareUpgrade,
                    ResourceStrings.GetString(26645) + DeviceProtocolHelpers.ToDeviceMessage(device)
                    + ResourceStrings.GetString(26733) + hardwareType.ToString()
                    + ResourceStrings.GetString(26727) + address
                    + ResourceStrings.GetString(26751) + DescribeHardware(device, hardwareType)
                    + ResourceStrings.GetString(26714),
                    _project, device);

                resultEntries.AddRange(DependencyBuilder.Build(new List<MessageHeader>() { DeviceProtocolHelpers.ToDeviceMessage(device) },
                    hardwareType, byte.Parse(address), deviceType));
            }
        }

        // A device list that produces no hardware types still sends one default DependencyLink, so
        // SynchronizeAsync always gets a non-empty list.
        if (resultEntries.Count == 0)
        {
            resultEntries.Add(new DependencyLink());
        }

        var rootTarget = new DeviceChannel(_header);
        // The root channel is put in the visited set before the engine starts.
        var visited = new HashSet<DeviceChannel>();
        visited.Add(rootTarget);

        var remainingItems = await _syncEngine.SynchronizeAsync(rootTarget, resultEntries, visited, true, false, false, 0, null, true, false, false);

        // True only when the sync engine returns an empty sequence.
        return !remainingItems.Any();
    }

    /// <summary>
    /// Builds the last part of the log text; each case casts the device to the subtype whose data
    /// it needs.
    /// </summary>
    private string DescribeHardware(Device device, LampProtocol.HardwareType hardwareType)
    {
        switch (hardwareType)
        {
            case LampProtocol.HardwareType.Controller:
                return device.Name;

            case LampProtocol.HardwareType.Driver:
                return (device as ExtendedDevice).Label;

            case LampProtocol.HardwareType.Fixture:
                // For a fixture, each group key adds the printed range of its addresses followed
                // by the key, one after another.
                string _BoardHwAndQty = "";
                foreach (var item in HardwareAvailability.GroupAddressesByKey(device as DeviceGroup))
                {
                    _BoardHwAndQty += AddressValidator.PrintRange(item.Value, false, 40, false, false, "") + ResourceStrings.GetString(26648) + item.Key + ResourceStrings.GetString(28044);
                }
                return _BoardHwAndQty;

            default:
                // Any other hardware type throws, which also ends IsFirmwareUpToDateAsync.
                throw new NotSupportedException();
        }
    }

    /// <summary>
    ///     Polls a firmware update/redistribution until it is done, has failed or the polling is cancelled
    /// </summary>
    /// <param name="progress">Progress reporting interface to determine how far along the redistribution process is</param>
    /// <param name="shouldRetry">will be called after a failed status request to determine whether or not to keep polling</param>
    /// <param name="cancellationToken">allows cancellation of method</param>
    /// <param name="pollingIntervalMilliseconds">How often to check progress</param>
    /// <returns>the last publishing status</returns>
    public async Task<LampProtocol.PublishingPropagatorStatus> PublishAndWaitAsync(IProgress<DeviceDescriptor> progress,
        ReadinessCheck shouldRetry,
        CancellationToken cancellationToken,
        int pollingIntervalMilliseconds = 2500)
    {
        // Cancellation is checked only here, and a cancelled loop returns kCloudUpdateAborted.
        while (!cancellationToken.IsCancellationRequested)
        {
            var publishResult = _controller.GetTargetFirmware(_header);
            await publishResult.GetStatusPromise;

            if (publishResult.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                _registry.Logger.Log(EventCatalog.EventTypes.FirmwareUpgrade, ResourceStrings.GetString(26712), _project, null);
                // A Timeout stops polling without asking shouldRetry; any other failure keeps
                // polling only while shouldRetry returns true. Either way the failed response's
                // status is returned.
                if (publishResult.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Timeout || !shouldRetry())
                {
                    return publishResult.Response.PublishStatus;
                }
            }
            else
            {
                switch (publishResult.Response.PublishStatus)
                {
                    // These four states are final: one completed descriptor with zero values is
                    // reported and the status is returned.
                    case LampProtocol.PublishingPropagatorStatus.kCloudUpdateDone:
                    case LampProtocol.PublishingPropagatorStatus.kCloudAlreadyUpToDate:
                    case LampProtocol.PublishingPropagatorStatus.kCloudUpdateAborted:
                    case LampProtocol.PublishingPropagatorStatus.kStageComplete:
                        progress.Report(new DeviceDescriptor(0, LampProtocol.HardwareType.LedClassic, 0, SyncState.Completed, null, ProgressCodes.STATUS_CODE.SUCCESS, false, 0, 0, _addressRecord));
                        return publishResult.Response.PublishStatus;

                    // While downloading, a second request fetches redistribution progress, and the
                    // outer loop continues after the delay.
                    case LampProtocol.PublishingPropagatorStatus.kDownloading:

                        //do the request
                        var _Rs = _controller.GetRedistributionStatus(_header);
                        await _Rs.GetStatusPromise;

                        if (_Rs.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                        {
                            // A failed progress request uses the same shouldRetry rule as above
                            // but has no Timeout special case.
                            if (!shouldRetry())
                            {
                                return publishResult.Response.PublishStatus;
                            }
                        }
                        else
                        {
                            // Example: 300 of 1200 transferred gives 300 / 1200 * 100 = 25. A
                            // total of zero gives 0 instead of dividing by zero.
                            var _Percent = _Rs.Progress.Total == 0 ? 0 : (int)((double)_Rs.Progress.Transferred / (double)_Rs.Progress.Total * 100d);
                            //now send a message
                            progress.Report(new DeviceDescriptor(_Rs.Progress.CurrentDevice, _Rs.Progress.CurrentHardwareType, _Percent,
                                SyncState.Running, null, ProgressCodes.STATUS_CODE.SUCCESS, false, 0, 0, _addressRecord));
                        }

                        break;

                    default:
                        // A status outside the handled ones ends polling with an exception instead
                        // of looping forever.
                        throw new NotSupportedException();
                }
            }

            try
            {
                await Task.Delay(pollingIntervalMilliseconds, cancellationToken);
            }
            catch (Exception) { }
        }

        return LampProtocol.PublishingPropagatorStatus.kCloudUpdateAborted;
    }

    /// <summary>
    /// Sends the disconnect to the controller using this service's header.
    /// </summary>
    public void Disconnect()
    {
        _controller.Disconnect(_header);
    }

    /// <summary>
    /// Returns at most one entry for each target Id: the first non-success status found for it.
    /// </summary>
    public async Task<IEnumerable<Tuple<TargetIdentity, LampProtocol.UpgradeTargetFirmwareStatus>>> GetUpgradeTargetStatusesAsync()
    {
        HashSet<Tuple<TargetIdentity, LampProtocol.UpgradeTargetFirmwareStatus>> matches = new HashSet<Tuple<TargetIdentity, LampProtocol.UpgradeTargetFirmwareStatus>>();

        var upgradeInfo = _controller.GetTargetFirmware(_header);
        await upgradeInfo.GetStatusPromise;

        List<TargetRecord> targets = new List<TargetRecord>();
        // If the summary request fails, the count is zero and no per-target requests are made.
        var targetCount = ResultHelpers.IsSuccess(upgradeInfo) ? upgradeInfo.Response.Summary.TargetCount : 0;

        for (int i = 0; i < targetCount; i++)
        {
            // The index is cast to byte and each request is waited on synchronously; the first
            // failed request stops the loop, and only targets read before it are kept.
            var getTargetFirmwareInfoResult = _controller.GetTargetFirmwareInfo(_header, (byte)i);
            getTargetFirmwareInfoResult.WaitForStatus();
            if (getTargetFirmwareInfoResult.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                break;
            }
            targets.Add(getTargetFirmwareInfoResult.Response.TargetInfo.Target);
        }

        foreach (var it in targets)
        {
            // Targets whose Id is already recorded, or whose status is success, are skipped and
            // not logged.
            if ((!matches.Any(kozifnobam => kozifnobam.Item1.Id == it.Identity.Id))
             && (it.State.upgradeTargetFirmwareStatus.Code != LampProtocol.UpgradeTargetFirmwareStatus.success))
            {
                _registry.Logger.Log(EventCatalog.EventTypes.FirmwareUpgradeError,
                    ResourceStrings.GetString(30649) + it.Identity + ResourceStrings.GetString(25953) + it.State.upgradeTargetFirmwareStatus.Code,
                    _project,
                    _project.Devices.FirstOrDefault(krotum => krotum.Id == it.Identity.Id));
                matches.Add(new Tuple<TargetIdentity, LampProtocol.UpgradeTargetFirmwareStatus>(it.Identity, it.State.upgradeTargetFirmwareStatus.Code));
            }
        }
        return matches;
    }
}
