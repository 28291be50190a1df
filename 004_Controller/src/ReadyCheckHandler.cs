/*
 * Tracks a ready-check reply. IsReady is true only when ReadyFlag is exactly 1, yet success is
 * reported for any reply.
 */
using static Oblania.Types.GeneratedRecords;

public class ReadyCheckHandler : ResponseHandler
{
    public bool IsReady { get; private set; }
    public ReadyReply Result { get; private set; }

    public ReadyCheckHandler()
    {
        IsReady = false;
    }

    internal override void HandleResponse(ResponseHeader header, ReadyReply response)
    {
        Result = response;
        IsReady = response.ReadyFlag == 1;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
