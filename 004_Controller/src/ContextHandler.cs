/// <summary>
/// Holds the latest ContextInfo reply and reports success once it arrives.
/// </summary>
public class ContextHandler : ResponseHandler {

    public ContextInfo ContextDetails { get; private set; }

    public ContextHandler() {
        // Starting with an empty ContextInfo means ContextDetails is not null before any response
        // arrives.
        ContextDetails = new ContextInfo();
    }

    internal override void HandleResponse(ResponseHeader header, ContextInfo response) {
        ContextDetails = response;
        UpdateStatus(SuccessStatus);
    }
}
