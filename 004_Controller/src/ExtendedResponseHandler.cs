/*
 * Stores the extended reply for one request. A default empty ExtendedResponse stands in until the
 * reply arrives, which replaces it and marks the request as successfully answered.
 */
using Oblania.Controller.Response;
using Oblania.Generated;

public class ExtendedResponseHandler : GenericHandlerWithResponse
{
    private ExtendedResponse myResponse;

    public ExtendedResponse Extended
    {
        get { return myResponse; }

        private set { myResponse = value; }
    }

    public ExtendedResponseHandler()
    {
        Extended = new ExtendedResponse();
    }


    internal override void HandleResponse(MessageHeader header, ExtendedResponse response)
    {
        Extended = response;
        MarkResponseReceived(SuccessStatus);
    }
}
