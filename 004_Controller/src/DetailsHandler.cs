/// <summary>
/// Holds the latest details reply, empty until one arrives so it is never null, and reports success
/// whenever a reply replaces it.
/// </summary>
public class DetailsHandler : ResponseHandler
{
    public DetailsReply Details { get; private set; }

    public DetailsHandler()
    {
        Details = new DetailsReply();
    }

    internal override void HandleResponse(ResponseHeader header, DetailsReply response)
    {
        Details = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
