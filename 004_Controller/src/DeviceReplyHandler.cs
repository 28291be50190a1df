using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// The handler base of the device facade's replies (ResponseHandler and the reply types that
/// DeviceController and ControllerSession hand back), a GenericHandler whose steps are these:
/// ApplyStatus is the send status, SetReady the serial ack, OnTimeout
/// the timeout, Complete2 the completion, and a reply arrives as HandleResponse(ResponseHeader),
/// 010's reply header (transaction id, source, opcode, status).
/// </summary>
public class DeviceReplyHandler : GenericHandler
{
    /// <summary>
    /// Pending until the serial link acked the request, Active while the reply is awaited,
    /// Expired once the timeout ran out.
    /// </summary>
    public enum RequestState
    {
        Pending,
        Active,
        Expired
    }

    public static OblaniaStatus Success => SuccessStatus;

    public static OblaniaStatus Failure => ErrorStatus;

    public static OblaniaStatus CancelledStatus => new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_WaitForMessageCompleteCancelled, 0);

    public RequestState State
    {
        get
        {
            if (TimeoutExpired)
                return RequestState.Expired;
            return MessageSentOverSerial ? RequestState.Active : RequestState.Pending;
        }
    }

    /// <summary>
    /// The request went out over the mesh.
    /// </summary>
    public bool IsSucceeded { get { return MessageSentOverZigbee; } set { MessageSentOverZigbee = value; } }

    /// <summary>
    /// The serial link acked the request.
    /// </summary>
    public bool IsReady2 { get { return MessageSentOverSerial; } set { MessageSentOverSerial = value; } }

    /// <summary>
    /// The reply as it came off the link, and its command read with 010's OpcodePacket (null when
    /// the bytes are no opcode packet).
    /// </summary>
    public MessageHeader Reply { get; private set; }

    public OpcodePacket ReplyPacket { get; private set; }

    public void Complete2(OblaniaStatus status)
    {
        SignalComplete(status);
    }

    /// <summary>
    /// Waits for the request to complete, as WaitForComplete does.
    /// </summary>
    public void WaitForCompletion()
    {
        WaitForComplete();
    }

    public override void HandleMessageSentStatus(OblaniaStatus status)
    {
        ApplyStatus(status);
    }

    public virtual void ApplyStatus(OblaniaStatus status)
    {
        base.HandleMessageSentStatus(status);
    }

    public override void SerialAckReceived(bool wasReceived)
    {
        SetReady(wasReceived);
    }

    public virtual void SetReady(bool ready)
    {
        base.SerialAckReceived(ready);
    }

    protected override void ProcessTimeout()
    {
        OnTimeout();
    }

    protected virtual void OnTimeout()
    {
        base.ProcessTimeout();
    }

    public override void HandleResponse(MessageHeader response)
    {
        Reply = response;
        ReplyPacket = ReadPacket(response.Reply.Payload);
        ResponseHeader header = new ResponseHeader(response.Reply.TransactionId, new ExtendedAddress(),
            ReplyPacket != null ? ReplyPacket.Opcode : default(ProtocolEnums.OpcodeType), response.Status);
        HandleResponse(header);
    }

    public virtual void HandleResponse(ResponseHeader response)
    {
    }

    private static OpcodePacket ReadPacket(byte[] bytes)
    {
        try
        {
            return bytes.Length == 0 ? null : OpcodePacket.FromBytes(bytes);
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
