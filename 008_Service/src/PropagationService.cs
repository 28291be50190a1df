using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using System.Threading;

using Oblania.Controller.Response;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Entities.Event;
using Oblania.Data.Services;

/// <summary>
/// Handles propagating firmware upgrade targets to the satellites through the propagator
/// </summary>
public class PropagationService
{
    #region Constructor

    /// <summary>
    /// Constructor for the PropagationService object
    /// </summary>
    /// <param name="controller">The controller that sends the commands</param>
    /// <param name="upgradePlanner">The planner that pushes the upgrade targets and verifies them</param>
    /// <param name="channelAddress">The address of the propagator</param>
    /// <param name="firmwareCatalog">The catalog that holds the hardware revisions and the persistence service</param>
    /// <param name="deliveryOptions">The delivery option passed on when acquiring the hardware types</param>
    public PropagationService(DeviceController controller, IUpgradePlanner upgradePlanner, ChannelAddress channelAddress,
        FirmwareCatalog firmwareCatalog, bool deliveryOptions, Location location, Network network = null)
    {
        _controller = controller;
        _channelAddress = channelAddress;
        _firmwareCatalog = firmwareCatalog;
        _upgradePlanner = upgradePlanner;
        _deliveryOptions = deliveryOptions;
        _location = location;
        _network = network;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Propagate the Propagator targets to the satellites
    /// </summary>
    /// <param name="devicesToTransferTo">The devices to transfer to</param>
    /// <returns>Success</returns>
    public async Task<bool> PropagateDevicesAsync(List<Device> devicesToTransferTo)
    {
        // First reset all the propagation statuses
        SatelliteResponse resetResponse = await _controller.ResetPropagationStatuses(_channelAddress,
            devicesToTransferTo.Select(d => DeviceExtensions.ToDeviceParams(d)).ToList());
        // The reset response is awaited a second time, so the reset has completed before any
        // targets are built or pushed.
        await resetResponse;

        // Acquire all the devices' hardware types, query their hardware revisions, and form the upgrade targets
        var transfers = new List<ActionItem>();
        foreach (var device in devicesToTransferTo)
        {
            // Each device can yield several hardware parts, and every part gets its own set of
            // upgrade targets.
            var hardwareTypes = DeviceHardwareHelper.GetHardwareTypes(device, _firmwareCatalog, _controller.GetControllerAddress(), _deliveryOptions);

            // Only lamps contribute a lamp type to the conversion; every other device type passes
            // zero.
            var deviceType = AddressConverter.DeviceTypeToUpdatableType(device.DeviceType, (device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp) ? ((Lamp)device).LampType : 0);
            // One unsupported device aborts the whole propagation before anything is pushed, so a
            // partial target list is never sent.
            if (deviceType == StatusCodes.DeviceType.UNSUPPORTED)
                throw new NotSupportedException("Unsupported device type: " + device.DeviceType);


            foreach (var hardwareType in hardwareTypes)
            {
                // The revision is later parsed with byte.Parse, so a non-numeric value or one
                // above 255 throws and stops the propagation.
                var hwVersion = _firmwareCatalog.GetHardwareRevision(hardwareType, device);

                // The log reads the current version per part; GetDeviceVersion throws for parts
                // other than EMBER, IMX and LAMP.
                _firmwareCatalog.PersistenceService.CreateEvent(EventTypes.LogInfo_LocationVerbose, "Adding " + DeviceExtensions.DeviceControlTarget(device) +
                    " HW: " + hardwareType.ToString() + " HWRev " + hwVersion + " to propagate targets (cur version: " + GetDeviceVersion(device, hardwareType) + ")", _location, device);
                transfers.AddRange(UpgradeTargetBuilder.CreateUpgradeTargets(new List<ChannelAddress> { DeviceExtensions.DeviceControlTarget(device) },
                                        hardwareType, byte.Parse(hwVersion), deviceType));
            }
        }

        // In case there are no satellites
        if (transfers.Count == 0)
            transfers.Add(new ActionItem());

        // Push the targets and verify
        var propagationTarget = new DeviceAddress(_channelAddress);
        // The propagator address is both the push target and the only member of the verified set;
        // the remaining flags and values are passed through unchanged to the planner.
        var failures = await _upgradePlanner.PushPropagatorAndVerify(propagationTarget, transfers, new HashSet<DeviceAddress> { propagationTarget },
            true, false, false, 0, null, true, false, false);

        // Success means the planner reported no failures; an empty failure collection returns true
        // even when only the placeholder target was pushed.
        return !failures.Any();
    }

    /// <summary>
    /// Gets the current version of the given hardware part of a device
    /// </summary>
    /// <param name="device">The device to read</param>
    /// <param name="hardwareType">The hardware part of the device</param>
    /// <returns>The version text</returns>
    private string GetDeviceVersion(Device device, StatusCodes.HardwareType hardwareType)
    {
        switch (hardwareType)
        {
            case StatusCodes.HardwareType.EMBER:
                return device.EmberVersion;
            case StatusCodes.HardwareType.IMX:
                // The cast yields null for a device that is not an IImxDevice, which then throws
                // on the property access.
                return (device as IImxDevice).ImxVersion;
            case StatusCodes.HardwareType.LAMP:
                string versions = "";
                // The lamp case builds one line per version group, ending with a newline, so the
                // text stays empty when there are no groups.
                foreach (var versionGroup in DeviceHardwareHelper.GroupLampChannelsByVersion(device as Satellite))
                {
                    versions = versions + DeviceEntityHelper.LinearsToPositionString(versionGroup.Value, false, 40, false, false, "") +
                               ": " + versionGroup.Key + "\n";
                }
                return versions;
            default:
                throw new ArgumentOutOfRangeException(nameof(hardwareType));
        }
    }

    /// <summary>
    /// Polls the propagator status until it finishes, fails or the token is cancelled
    /// </summary>
    /// <param name="progress">IProgress class that will progress/update</param>
    /// <param name="shouldRetry">Decides whether to keep polling after a failed query</param>
    /// <param name="token">Cancels the polling</param>
    /// <param name="interval">How often to poll in millis</param>
    /// <returns>System.Threading.Tasks.Task<PublishingPropagatorStatus></returns>
    public async Task<StatusCodes.PublishingPropagatorStatus> PollPropagatorStatusAsync(IProgress<HardwareRecord> progress,
        ConditionCheck shouldRetry, CancellationToken token, int interval = 2500)
    {
        while (!token.IsCancellationRequested)
        {
            // Query the device for the most up-to-date status
            QueryPropagatorStatusPublishingHandler propHandler = _controller.QueryPropagatorStatus(_channelAddress);
            await propHandler.Task;

            if (propHandler.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.OK)
            {
                _firmwareCatalog.PersistenceService.CreateEvent(EventTypes.LogInfo_LocationVerbose, "Propagator status query failed", _location, null);

                // NoMorePackets ends polling at once regardless of shouldRetry; any other failure
                // ends it only when shouldRetry returns false. The returned status comes from the
                // failed query's data.
                if (propHandler.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.NoMorePackets || !shouldRetry())
                    return propHandler.data.propagatorStatus;
            }
            else
            {
                switch (propHandler.data.propagatorStatus)
                {
                    // If finished, let 'em know
                    case StatusCodes.PublishingPropagatorStatus.Completed:
                    // Every terminal status reports one final record in Mode4 for ALL_DEVICES with
                    // zero counts before returning.
                    case StatusCodes.PublishingPropagatorStatus.Failed:
                    case StatusCodes.PublishingPropagatorStatus.Aborted:
                    case StatusCodes.PublishingPropagatorStatus.TimedOut:
                        progress.Report(new HardwareRecord(0, StatusCodes.HardwareType.ALL_DEVICES, 0, ModeKind.Mode4,
                            null, ResponseStatus.STATUS_CODE.OK, false, 0, 0, _network));

                        return propHandler.data.propagatorStatus;

                    // Otherwise, display the progress
                    case StatusCodes.PublishingPropagatorStatus.InProgress:
                        QueryPropagatorVersionWithProgressHandler progressPropHandler = _controller.QueryPropagatorVersionWithProgress(_channelAddress);
                        await progressPropHandler.Task;

                        if (progressPropHandler.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.OK)
                        {
                            // Keep polling if a retry is wanted
                            if (shouldRetry())
                                break;
                            // When the progress query fails and no retry is wanted, the last
                            // status from the status query is returned, which is InProgress here.
                            return propHandler.data.propagatorStatus;
                        }

                        // Calculate the percent and add to the progress with the PropagatorHandler information
                        int percent = (int)((double)progressPropHandler.sentinelStatus.sentinelUpgradePercentageNumerator /
                                            (double)progressPropHandler.sentinelStatus.sentinelUpgradePercentageDenominator * 100.0);

                        progress.Report(new HardwareRecord(progressPropHandler.sentinelStatus.sentinelTotalDevicesSendingUpgradeNumber, progressPropHandler.sentinelStatus.sentinelTotalDevicesSendingUpgradeType,
                                                                         percent, ModeKind.Mode3, null, ResponseStatus.STATUS_CODE.OK, false, 0, 0, _network));

                        break;

                    default:
                        // Any status outside the four terminal ones and InProgress stops polling
                        // with an exception rather than looping.
                        throw new InvalidOperationException("Unexpected propagator status: " + propHandler.data.propagatorStatus);
                }
            }

            try
            {
                // Cancelling the token ends the delay early; the catch falls back to the loop
                // test, which then exits.
                await Task.Delay(interval, token);
            }
            catch (Exception) { continue; } // This is thrown when the wait is aborted. Just continue and drop to the next check.
        }
        // Reaching this point means the token was cancelled, so cancellation is reported as
        // Aborted.
        return StatusCodes.PublishingPropagatorStatus.Aborted;
    }

    /// <summary>
    /// Clear the Propagator memory for the targets
    /// </summary>
    public void ClearPropagation()
    {
        _controller.ClearPropagatorMemory(_channelAddress);
    }

    /// <summary>
    /// Gets the UpgradeTargetFirmwareStatuses from all Satellites. Finds failures and generates events for each failed version.
    /// </summary>
    public async Task<IEnumerable<Tuple<EmptyRequest, StatusCodes.UpgradeTargetFirmwareStatus>>> GetPropagationErrorsAsync()
    {
        var satelliteResponses = new HashSet<Tuple<EmptyRequest, StatusCodes.UpgradeTargetFirmwareStatus>>();
        // Query the propagator for the number of satellites
        QueryPropagatorStatusPublishingHandler countHandler = _controller.QueryPropagatorStatus(_channelAddress);
        await countHandler.Task;

        // Iterate through them based of the number acquired
        List<SatelliteHandlerPropagatorInformation> satIds = new List<SatelliteHandlerPropagatorInformation>();
        // A failed count query gives zero satellites, so an empty collection is returned and no
        // events are logged.
        int satCount = (countHandler.WasSuccessful()) ? countHandler.data.unicastInformation.satelliteCount : 0;
        for (int index = 0; index < satCount; index++)
        {
            QueryPropagatorStatusPublishingHandler handler = _controller.QuerySatelliteUpgradeStatus(_channelAddress, (byte)index);
            // This blocks the calling thread per satellite instead of awaiting.
            handler.WaitForComplete();
            // Break if something goes wrong
            if (handler.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.OK)
                break;

            satIds.Add(handler.data.satelliteInformation.propagatorInformation);
        }

        // Iterate through the retrieved Satellites and generate status and events
        foreach (var satInfo in satIds)
        {
            Func<Tuple<EmptyRequest, StatusCodes.UpgradeTargetFirmwareStatus>, bool> alreadySeen = t => t.Item1.logicalAddress == satInfo.address.logicalAddress;
            Func<Device, bool> hasLA = d => d.LogicalAddress == satInfo.address.logicalAddress;

            // Only the first non-complete entry per logical address is recorded, so duplicate
            // addresses raise a single event.
            if (!satelliteResponses.Any(alreadySeen) && satInfo.status.upgradeTargetFirmwareStatus.updateStatus != StatusCodes.UpgradeTargetFirmwareStatus.Complete)
            {
                // The event's device is null when no provisioned device has the satellite's
                // logical address.
                _firmwareCatalog.PersistenceService.CreateEvent(EventTypes.SatelliteError, "Propagator error: " + satInfo.address + " " +
                                                satInfo.status.upgradeTargetFirmwareStatus.updateStatus, _location, _location.ProvisionedZigbeeDevices.FirstOrDefault(hasLA));

                satelliteResponses.Add(new Tuple<EmptyRequest, StatusCodes.UpgradeTargetFirmwareStatus>(
                    satInfo.address, satInfo.status.upgradeTargetFirmwareStatus.updateStatus));
            }
        }

        return satelliteResponses;
    }
    #endregion

    #region Private variables

    /// <summary>
    /// The controller that sends the commands
    /// </summary>
    private readonly DeviceController _controller;

    /// <summary>
    /// The address of the propagator
    /// </summary>
    private readonly ChannelAddress _channelAddress;

    /// <summary>
    /// The catalog that holds the hardware revisions and the persistence service
    /// </summary>
    private readonly FirmwareCatalog _firmwareCatalog;

    /// <summary>
    /// The planner that pushes the upgrade targets and verifies them
    /// </summary>
    private readonly IUpgradePlanner _upgradePlanner;

    /// <summary>
    /// The delivery option passed on when acquiring the hardware types
    /// </summary>
    private readonly bool _deliveryOptions;

    /// <summary>
    /// The Location that the service is addressing
    /// </summary>
    private readonly Location _location;

    /// <summary>
    /// The Network that the service is addressing
    /// </summary>
    private readonly Network _network;

    #endregion
}
