/*
 * Keeps the polled client status reply in Report. Report starts as an empty object, so readers get
 * that default before the reply is stored and success is marked.
 */
using Oblania.Controller.Response;

public class ReportHandler : GenericHandlerWithResponse
{
    public ReportHandler()
    {
        this.Report = new GetPolledMDPClientResponseStatus();
    }

    public GetPolledMDPClientResponseStatus Report
    {
        get; private set;
    }


    internal override void HandleResponse(
        MessageHeader header,
        GetPolledMDPClientResponseStatus statusPayload
        )
    {
        this.Report = statusPayload;
        this.MarkResponseReceived(SuccessStatus);
    }
}
