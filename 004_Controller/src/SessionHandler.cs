/*
 * Holds the SessionInfo reply as Session and reports success. It starts from a new SessionInfo, so
 * the property has a value before a reply, and each reply replaces it.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class SessionHandler : GenericHandlerWithResponse
{
    private SessionInfo session;

    public SessionInfo Session
    {
        get
        {
            return session;
        }
        private set
        {
            session = value;
        }
    }

    public SessionHandler()
    {
        Session = new SessionInfo();
    }


    internal override void HandleResponse(MessageHeader header, SessionInfo response)
    {
        Session = response;
        MarkResponseReceived(SuccessStatus);
    }
}
