/// <summary>
/// Keeps the latest profile reply, empty until one arrives, and reports success each time a reply
/// replaces it.
/// </summary>
public class ProfileHandler : ResponseHandler
{
    public ProfileReply Profile { get; private set; }

    public ProfileHandler()
    {
        Profile = new ProfileReply();
    }

    internal override void HandleResponse(ResponseHeader header, ProfileReply response)
    {
        Profile = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
