/*
 * Keeps the last record response and its count, then marks the response received with success
 * status. Count reads 0 until a response arrives.
 */
using Oblania.Controller.Response;

public class CounterHandler2 : GenericHandlerWithResponse
{
    public uint Count { get; private set; }
    public RecordInfo CounterInfo { get; private set; }

    public CounterHandler2()
    {
        this.Count = 0;
    }

    internal override void HandleResponse(MessageHeader header, RecordInfo response)
    {
        CounterInfo = response;
        Count = response.count;

        MarkResponseReceived(SuccessStatus);
    }
}
