using Oblania.Controller.Response;

/// <summary>
/// Response to an attempt to transfer firmware to a device.
/// </summary>
public class SetupStatusHandler : SetupReplyResponse
{
    /// <summary>
    /// The status code returned from the device.
    /// </summary>
    public STATUS_CODE Status7 { get; set; }
    
    public ProtocolEnums.SetupCommand Command { get; set; }

    /// <summary>
    /// Values 0 to 13 follow declaration order, then 16 is set explicitly; the casts below accept
    /// any byte, so an unlisted code becomes an unnamed enum value.
    /// </summary>
    public enum STATUS_CODE
    {
        SUCCESS,
        UNEXPECTED_PAGE,
        MISSING_BLOCKS,
        MISSING_PAGE,
        CRC_MISMATCH,
        INVALID_IMAGE,
        NO_TRANSFER,
        DUPLICATE,
        VERIFICATION_IN_PROGRESS,
        INVALID_TARGET_HARDWARE,
        K3150_TRANSFER_IN_PROGRESS,
        K3150_TRANSFER_FAILED,
        K3150_OTP_CHECK_FAILED,
        K3150_OTP_CHECK_IN_PROGRESS,
        AUXBOARD_TRANSFER_IN_PROGRESS = 16,
        /// <summary>
        /// Set by the constructor, so it still reads NO_RESPONSE if no reply ever arrives.
        /// </summary>
        NO_RESPONSE = 255,
    }


    public SetupStatusHandler()
    {
        Status7 = STATUS_CODE.NO_RESPONSE;
    }

    /// <summary>
    /// The device's reply to a firmware transfer step is a setup message whose record leads with the
    /// device's status (010's ModeByteMessage, StatusPacket, KeyedPacket, TaggedPacket). The device's status
    /// is kept in Status7 while the handler itself completes with the link's status; callers must read
    /// Status7. With no reply it stays NO_RESPONSE.
    /// </summary>
    public override void HandleResponse(ResponseHeader response)
    {
        ReadSetupReply();
        if (SetupReply != null && SetupReply.Payload != null)
            ReadStatus(SetupReply);
        Complete2(response.Status);
    }

    /// <summary>
    /// The link's ack only says the link took the step: the step waits for the device's reply, also
    /// on the controller's own link (a local transaction, which would otherwise end on the ack).
    /// </summary>
    public override void SetReady(bool ready)
    {
        if (ready)
            MessageSentOverSerial = true;
        else
            base.SetReady(ready);
    }

    /// <summary>
    /// The typed reply a derived handler reads (ModeStatusHandler: a validate-and-apply reply); here
    /// it changes nothing.
    /// </summary>
    internal virtual void HandleResponse(MessageHeader header, ValidateAndApplyImage response)
    {
    }

    protected virtual void ReadStatus(SetupMessage reply)
    {
        Command = reply.Command;
        byte[] record = new byte[reply.Payload.MatrixLength()];
        reply.Payload.WriteMatrix(record, 0);
        Status7 = (STATUS_CODE)record[0];
    }
}
