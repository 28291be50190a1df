using Oblania.Controller.Response;

public class ZigbeeSendSetupHandler : SetupStatusHandler
{
    internal override void HandleResponse(MessageHeader header, ResetFirmwareTransferServer response)
    {
        this.Command = ProtocolEnums.SetupCommand.FIRMWARE_TRANSFER_RESET;
        this.Status7 = (STATUS_CODE) response.status;
        SignalComplete(SuccessStatus);
    }

    public override void HandleMessageSentStatus(Oblania.Generated.OblaniaStatus status)
    {
        // Records only whether the dongle's send over Zigbee reported Success; it does not
        // complete the handler.
        this.MessageSentOverZigbee = status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success;
    }
}
