/*
 * Saves the ReadingPayload from a response and signals success. With no constructor, Reading stays
 * null until a response is handled.
 */
using Oblania.Generated;

public class ReadingResponseHandler : ResponseHandler
{
    private ReadingPayload reading;
    public ReadingPayload Reading
    {
        get
        {
            return reading;
        }

        private set
        {
            reading = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, ReadingPayload response)
    {
        Reading = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
