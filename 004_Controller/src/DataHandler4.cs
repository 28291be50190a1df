/*
 * Keeps the client report payload in Data. Data starts as an empty payload object, so reading it
 * before a reply arrives gives that default rather than null.
 */
using Oblania.Controller.Response;

public class DataHandler4 : GenericHandlerWithResponse
{
    public DataHandler4()
    {
        this.Data = new ReportPrimaryKCSClientResponsePayload();
    }

    public ReportPrimaryKCSClientResponsePayload Data
    {
        get; private set;
    }


    internal override void HandleResponse(
        MessageHeader header,
        ReportPrimaryKCSClientResponsePayload response
        )
    {
        // Data is assigned before completion is marked, so the payload is already available when
        // the request counts as done.
        this.Data = response;
        this.MarkResponseReceived(SuccessStatus);
    }
}
