/*
 * Keeps the memory usage reply in Details. Details starts as an empty object, so it is never null
 * before the reply arrives.
 */
using Oblania.Controller.Response;

public class DetailsHandler3 : GenericHandlerWithResponse
{
    public ushort PartIndex;

    public QueryUsedRNETMemory Details
    {
        get; private set;
    }

    public DetailsHandler3()
    {
        this.Details = new QueryUsedRNETMemory();
    }

    internal override void HandleResponse(
        MessageHeader generic,
        QueryUsedRNETMemory payload
        )
    {
        // The payload is stored first, then the request is marked successful.
        this.Details = payload;
        this.MarkResponseReceived(SuccessStatus);
    }

}
