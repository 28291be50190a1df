/*
 * Stores the enable payload and sets IsActive when its value is above zero, so 0 gives false and 2
 * gives true, then marks success.
 */
using Oblania.Controller.Response;

public class StateHandler : GenericHandlerWithResponse
{
    public bool IsActive { get; private set; }
    public EnablePayload StateInfo { get; private set; }

    public StateHandler()
    {
        this.IsActive = false;
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        StateInfo = response;
        IsActive = response.value > 0;

        MarkResponseReceived(SuccessStatus);
    }
}
