/*
 * Keeps the ResultPayload of a response and signals success. Result starts as null, so a caller
 * that reads it before any response is handled must expect null.
 */
using Oblania.Generated;

public class ResultResponseHandler : ResponseHandler
{
    private ResultPayload result;
    public ResultPayload Result
    {
        get
        {
            return result;
        }

        private set
        {
            result = value;
        }
    }

    public ResultResponseHandler()
    {
        Result = null;
    }

    internal override void HandleResponse(ResponseHeader header, ResultPayload response)
    {
        // Save the response...
        Result = response;

        // Signal that we are good to go...
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
