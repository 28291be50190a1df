/*
 * Stores a generic ResponsePayload and signals success. Response has no initializer, so it stays
 * null until HandleResponse runs.
 */
using Oblania.Generated;

public class SingleResponseHandler : ResponseHandler
{
    private ResponsePayload response;
    public ResponsePayload Response
    {
        get
        {
            return response;
        }

        private set
        {
            response = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, ResponsePayload response)
    {
        // The parameter has the same name as the field, so the assignment goes through the
        // property.
        Response = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
