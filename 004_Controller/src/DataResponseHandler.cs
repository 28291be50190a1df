/*
 * Captures a DataPayload response in the public Data field and signals success. Data holds an
 * empty payload until then.
 */
using Oblania.Generated;

public class DataResponseHandler : ResponseHandler
{
    public DataPayload Data;

    public DataResponseHandler()
    {
        Data = new DataPayload();
    }

    internal override void HandleResponse(ResponseHeader header, DataPayload response)
    {
        Data = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
