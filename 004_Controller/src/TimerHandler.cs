/*
 * Keeps the last record response and copies its count into Counter, then marks success. Counter
 * reads 0 until a response arrives.
 */
using Oblania.Controller.Response;

public class TimerHandler : GenericHandlerWithResponse
{
    public uint Counter { get; private set; }
    public RecordInfo TimerInfo { get; private set; }

    public TimerHandler()
    {
        this.Counter = 0;
    }

    internal override void HandleResponse(MessageHeader header, RecordInfo response)
    {
        TimerInfo = response;
        Counter = response.count;

        MarkResponseReceived(SuccessStatus);
    }
}
