/*
 * Runs a firmware update on a background task that FirmwareUpdateHandler's constructor starts. The
 * task queries the device, uploads the file under a fixed name and sends update commands. It then
 * polls the propagator status every two seconds until success, error, cancellation or 60 polls.
 * The outcome is reported only through SignalComplete with an OblaniaStatus. A continuation
 * catches any fault in the task, records its message and reports UPDATE_FAILED. StartUpdate blocks
 * on WaitForComplete before reading each request's result. The three response handlers below each
 * store one response payload and mark their request as received with a success status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// This class uploads an image to a device, starts its propagation and
/// polls the device until the update succeeds, fails or times out.
/// </summary>
public class FirmwareUpdateHandler : GenericHandler, DeviceOperation
{
    private readonly IDeviceController controller;
    private readonly IMessageSender sender;
    private readonly string fileName;

    public int Progress { get; private set; }
    public SetupStatusHandler.STATUS_CODE StatusCode { get; private set; }
    public string StatusMessage { get; private set; }

    /// <summary>
    /// Success requires both completion and a NO_ERROR status; a finished but failed, cancelled or
    /// timed-out update returns false.
    /// </summary>
    public bool IsSuccessful { get { return IsComplete && Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.NO_ERROR; } }
    /// <summary>
    /// Cancel sets this flag, and StartUpdate checks it only at the start of each poll, so a cancel
    /// takes effect within about one two-second cycle.
    /// </summary>
    public bool CancelRequested { get; private set; }

    public FirmwareUpdateHandler(IDeviceController incomingController, IMessageSender incomingSender, string incomingFileName)
    {
        controller = incomingController;
        sender = incomingSender;
        fileName = incomingFileName;

        // The work starts during construction. The continuation runs only when the task faults;
        // otherwise StartUpdate reports its own outcome.
        Task.Factory.StartNew(StartUpdate).ContinueWith(task =>
        {
            // GetBaseException unwraps the AggregateException to the innermost exception, so
            // StatusMessage holds the original error text.
            StatusMessage = task.Exception.GetBaseException().Message;
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.UPDATE_FAILED, 0));
        }, TaskContinuationOptions.OnlyOnFaulted);
        StatusMessage = "";
    }

    private void StartUpdate()
    {
        var deviceAddress = controller.GetInfo();
        var binaryRequest = controller.GetBinary(deviceAddress);
        // The binary request must finish before the upload starts.
        binaryRequest.WaitForComplete();

        // upload the image to the device
        var upload = controller.SetTextVersion(deviceAddress, fileName, DeviceConverter.CreateFixedName("rd.kimg"));
        (upload as FileUploadHandler).WaitForComplete();

        // Both the status queries and the command send are addressed to this device on the
        // SATELLITE interface.
        var destination = new ClientDeviceWrapper(deviceAddress, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);

        var commands = new List<CommandEntry>();
        var targets = new List<ClientDeviceWrapper>();
        targets.Add(new ClientDeviceWrapper(new DeviceAddress()));
        // The command list is built for a single target with a default DeviceAddress, using the
        // KEYPAD hardware type and the LED_LUX device type.
        commands.AddRange(UpdateCommandBuilder.CreateCommands(targets, ProtocolEnums.HardwareType.HARDWARE_TYPE_KEYPAD, 0, ProtocolEnums.DeviceType.LED_LUX));

        var targetAddress = new DeviceAddress(destination);
        var recipients = new HashSet<DeviceAddress>();
        recipients.Add(targetAddress);

        // start the propagation of the image, giving up if any command fails
        var errors = sender.SendCommandsAsync(targetAddress, commands, recipients, true, false, false, 0, null, true, false, false).Result;
        // If any command reports an error, polling is skipped and the update fails at once.
        if (errors.Any())
        {
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.UPDATE_FAILED, 0));
            return;
        }

        // At most 60 polls with a two-second sleep after each give roughly 120 seconds of waiting,
        // plus the time the requests take.
        for (int pollCount = 0; pollCount < 60; pollCount++)
        {
            if (CancelRequested)
            {
                // A cancellation is reported with the TIMEOUT code, the same code used when
                // polling runs out.
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TIMEOUT, 0));
                return;
            }

            // query the target's propagator status
            var status = controller.GetCount(destination);
            status.WaitForComplete();
            // Either a failed query or a propagator ERROR state ends the update as UPDATE_FAILED.
            if (status.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.NO_ERROR ||
                status.Status5.PropagatorStatus == ProtocolEnums.PublishingPropagatorStatus.ERROR)
            {
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.UPDATE_FAILED, 0));
                return;
            }

            // all devices have successfully updated
            if (status.Status5.PropagatorStatus == ProtocolEnums.PublishingPropagatorStatus.SUCCESS)
            {
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.NO_ERROR, 0));
                return;
            }

            // calculate the % complete based off the details response
            var details = controller.GetImage(destination);
            details.WaitForComplete();
            // Progress is a whole percentage. For example, 30000 of 120000 bytes gives 25.
            Progress = (int)((double)details.Details.CurrentBytes / (double)details.Details.TotalBytes * 100d);

            Thread.Sleep(2000);
        }

        // All 60 polls ended without success or error.
        SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.TIMEOUT, 0));
    }

    public void Cancel()
    {
        CancelRequested = true;
    }
}

public class DeviceInfoHandler : GenericHandlerWithResponse
{
    public DeviceInfoResponse ReceivedResponse { get; private set; }

    internal override void HandleResponse(MessageHeader header, DeviceInfoResponse response)
    {
        // The whole response is kept for callers, and the request is then marked as received.
        ReceivedResponse = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class DetailsHandler : GenericHandlerWithResponse
{
    public DeviceDetailsResponse Details { get; private set; }

    public DetailsHandler()
    {
        // Starting with an empty response means Details is never null when read before a response
        // arrives.
        Details = new DeviceDetailsResponse();
    }

    internal override void HandleResponse(MessageHeader header, DeviceDetailsResponse response)
    {
        Details = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class DeviceFamilyHandler : GenericHandlerWithResponse
{
    public ProtocolEnums.DeviceFamilyType DeviceFamily { get; private set; }

    internal override void HandleResponse(MessageHeader header, DeviceFamilyResponse response)
    {
        DeviceFamily = response.DeviceFamily;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, DeviceStatusResponse response)
    {
        // A status response also fills in DeviceFamily, taken from its FamilyInfo, so either
        // response type completes this handler.
        DeviceFamily = response.FamilyInfo.DeviceFamily;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}
