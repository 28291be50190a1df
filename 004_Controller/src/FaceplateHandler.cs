/// <summary>
/// Super simple response handler
/// </summary>
public class FaceplateHandler : ResponseHandler
{
    /// <summary>
    /// The constructor fills this with an empty reply, so readers never get null before a response
    /// arrives.
    /// </summary>
    public FaceplateReply Faceplate { get; private set; }

    public FaceplateHandler()
    {
        Faceplate = new FaceplateReply();
    }

    internal override void HandleResponse(ResponseHeader header, FaceplateReply response)
    {
        Faceplate = response;
        // Success is reported after the new reply is stored.
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
