/*
 * Stores the DetailsPayload carried by a response and reports success to the waiting request.
 * Until a response comes in, Details is the empty payload created by the constructor.
 */
using Oblania.Generated;

public class DetailsResponseHandler2 : ResponseHandler
{
    private DetailsPayload details;
    public DetailsPayload Details
    {
        get
        {
            return details;
        }

        private set
        {
            details = value;
        }
    }

    public DetailsResponseHandler2()
    {
        Details = new DetailsPayload();
    }

    internal override void HandleResponse(ResponseHeader header, DetailsPayload response)
    {
        Details = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
