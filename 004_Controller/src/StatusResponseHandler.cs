/*
 * Handles a status reply payload, or a status supplied up front. The constructor that takes a
 * status completes the handler immediately. The parameterless one waits for a reply, stores its
 * payload and passes the payload's status to UpdateStatus.
 */
using Oblania.Generated;

public class StatusResponseHandler : ResponseHandler
{
    private OblaniaStatusResponsePayload payload;
    public OblaniaStatusResponsePayload StatusPayload
    {
        get
        {
            return payload;
        }

        private set
        {
            payload = value;
        }
    }

    public StatusResponseHandler(
        OblaniaStatus command) : base()
    {
        this.Complete2(command);
    }
    
    public StatusResponseHandler() : base()
    {
    }

    internal override void HandleResponse(
        ResponseHeader data,
        OblaniaStatusResponsePayload response)
    {
        this.StatusPayload = response;
        this.UpdateStatus(response.status);
    }
}
