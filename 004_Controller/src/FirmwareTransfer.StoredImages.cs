using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// A satellite's linears upgraded from images it stores (DeviceController.UpgradeLinear): each image
/// goes to the satellite by a transfer of its own (hardware Linear, its slot as the device number),
/// kept there, not committed; then, for each slot, setup UpdateLinearsWithStoredImage (010's
/// LinearUpdateRecord: the opcode and the slot's index) has the satellite start the update of all
/// the linears it knows. It completes once the device took every update, or with an error at the
/// first image or update that failed (ErrorCode and FailureReason are that transfer's).
/// </summary>
public class LinearUpgradeOperation : UpgradeOperation
{
    private readonly DeviceController controller;
    private readonly List<string> imagePaths;
    private int imagesSent;
    private FirmwareUpdater current;

    public LinearUpgradeOperation(DeviceController controller, List<string> imagePaths)
    {
        this.controller = controller;
        this.imagePaths = imagePaths;
        Transport = controller;
        Options = new TransferOptions { HardwareType = ProtocolEnums.HardwareType.LinearComprehensive };
        StatusMessage = "";
    }

    /// <summary>The images sent, the one being sent counted by its own progress.</summary>
    public override int Progress
    {
        get
        {
            if (imagePaths.Count == 0)
                return IsComplete ? 100 : 0;
            FirmwareUpdater sending = current;
            int part = sending != null && !sending.IsComplete ? sending.Progress : 0;
            return (100 * imagesSent + part) / imagePaths.Count;
        }
    }

    public void Start(DeviceAddress target)
    {
        Task.Factory.StartNew(() => Run(target));
    }

    private void Run(DeviceAddress target)
    {
        try
        {
            for (int slot = 0; slot < imagePaths.Count; slot++)
            {
                current = new FirmwareUpdater(controller, imagePaths[slot], ImageVersion(imagePaths[slot]),
                    ProtocolEnums.HardwareType.LinearComprehensive, 0, DefaultBlockSize, false, false, false) { SourceEndpoint = slot };
                current.TransferAsync(target);
                while (!current.IsComplete)
                {
                    if (IsCancelled)
                        current.Cancel();
                    Thread.Sleep(100);
                }
                if (IsCancelled || !current.IsImageReady)
                {
                    LastStatus = current.LastStatus;
                    StatusMessage = current.StatusMessage;
                    SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Error, 0));
                    return;
                }
                imagesSent++;
            }
            for (int slot = 0; slot < imagePaths.Count; slot++)
            {
                AckResponse update = controller.UpdateLinears(target, EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown, slot);
                update.WaitForComplete();
                if (update.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.kStatus_Success)
                {
                    StatusMessage = "Status " + update.Status.oblaniaStatus + " from UpdateLinearsWithStoredImage for image " + slot;
                    SignalComplete(update.Status);
                    return;
                }
            }
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Success, 0));
        }
        catch (System.Exception e)
        {
            StatusMessage = e.ToString();
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Error, 0));
        }
    }
}

/// <summary>
/// The reply to CommitPublishingPropagator (010's ByteCode2: the device's status, 0 when the
/// propagator holds the image): the handler completes with an error status carrying any other code.
/// A reply of another kind (a status record) completes it with the status on the link.
/// </summary>
public class PropagatorCommitResponse : SetupReplyResponse
{
    public override void HandleResponse(ResponseHeader response)
    {
        ReadSetupReply();
        ByteCode2 result = SetupReply != null && SetupReply.Command == SetupCommand.kSetupCommandType_CommitPublishingPropagatorResponse
            ? SetupReply.Payload as ByteCode2 : null;
        if (result != null && result.Code != 0)
            Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Error, result.Code));
        else
            Complete2(response.Status);
    }
}

/// <summary>
/// The reply to CommitFirmwareUpdateStoreImage (010's ByteValue8) as the device info reply that
/// FirmwareUpdater.IsRemoteReady reads: its byte is the readiness flag (1 when the device stored the
/// image). A reply of another kind leaves the device info empty (flag 0).
/// </summary>
public class StoredImageResponse : DeviceInfoHandler2
{
    public override void HandleResponse(MessageHeader response)
    {
        DecodedMessage<SetupCommand> setup = response.genericMessage.setupMessage;
        ByteValue8 stored = setup != null && setup.opcode == SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImageResponse
            ? setup.payload as ByteValue8 : null;
        if (stored != null)
            HandleResponse(response, new DeviceInfoResponse { Data = stored.ToBytes() });
        else
            MarkResponseReceived(response.Status);
    }
}
