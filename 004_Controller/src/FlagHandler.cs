/*
 * Stores the enable payload and sets IsEnabled when its value is above zero, so 0 gives false and
 * 1 gives true, then marks success.
 */
using Oblania.Controller.Response;

public class FlagHandler : GenericHandlerWithResponse
{
    public bool IsEnabled { get; private set; }
    public EnablePayload FlagInfo { get; private set; }

    public FlagHandler()
    {
        this.IsEnabled = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        FlagInfo = response;
        IsEnabled = response.value > 0;

        MarkResponseReceived(SuccessStatus);
    }
}
