/*
 * Turns an EnablePayload reply into an IsEnabled flag and reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class EnableHandler : GenericHandlerWithResponse
{
    private bool isEnabled;
    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        private set
        {
            isEnabled = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        // An enabled value above zero means enabled; zero, like the state before any reply, reads
        // as false.
        IsEnabled = (response.enabled > 0);
        SignalComplete(SuccessStatus);
    }
}
