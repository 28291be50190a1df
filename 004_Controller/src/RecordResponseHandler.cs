/*
 * Places a RecordPayload response in the public Record field and reports success. Record starts as
 * an empty payload.
 */
using Oblania.Generated;

public class RecordResponseHandler : ResponseHandler
{
    public RecordPayload Record;

    public RecordResponseHandler()
    {
        Record = new RecordPayload();
    }

    internal override void HandleResponse(ResponseHeader header, RecordPayload response)
    {
        Record = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
