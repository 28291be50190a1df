/*
 * Turns an ActiveInfo reply into an IsActive flag and reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class ActiveHandler : GenericHandlerWithResponse
{
    private bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
        private set
        {
            isActive = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, ActiveInfo response)
    {
        // Any Active value above zero counts as active; zero reads as inactive.
        IsActive = (response.Active > 0);
        SignalComplete(SuccessStatus);
    }
}
