/*
 * Stores the status-summary reply for one request. A default empty StatusSummaryResponse stands in
 * until the reply arrives, which replaces it and marks the request as answered.
 */
using Oblania.Controller.Response;
using Oblania.Generated;

public class StatusSummaryHandler : GenericHandlerWithResponse
{
    private StatusSummaryResponse myResponse;

    public StatusSummaryResponse Summary
    {
        get { return myResponse; }

        private set { myResponse = value; }
    }

    public StatusSummaryHandler()
    {
        Summary = new StatusSummaryResponse();
    }


    internal override void HandleResponse(MessageHeader header, StatusSummaryResponse response)
    {
        Summary = response;
        MarkResponseReceived(SuccessStatus);
    }
}
