using Oblania.Controller.Response;

/// <summary>
/// A response to notify the async callers that we received the expected response to their request.
/// </summary>
public class StatusPassthroughHandler : GenericHandlerWithResponse
{
    internal override void HandleResponse(
        MessageHeader header,
        GetCurrentSessionCountResponse response
        )
    {
        // Passes on the device's status, so a failure reply completes as a failure.
        this.MarkResponseReceived(response.status);
    }
}
