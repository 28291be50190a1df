/*
 * Stores the enable payload and sets IsOn when its value exceeds zero, so 0 leaves it false and 1
 * makes it true, then marks success.
 */
using Oblania.Controller.Response;

public class ToggleHandler : GenericHandlerWithResponse
{
    public bool IsOn { get; private set; }
    public EnablePayload ToggleInfo { get; private set; }

    public ToggleHandler()
    {
        this.IsOn = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        ToggleInfo = response;
        IsOn = response.value > 0;

        MarkResponseReceived(SuccessStatus);
    }
}
