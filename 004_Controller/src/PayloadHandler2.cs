/*
 * Keeps the PayloadInfo reply as Payload and reports success; no starting Payload is built
 * beforehand.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class PayloadHandler2 : GenericHandlerWithResponse
{
    private PayloadInfo payload;
    public PayloadInfo Payload
    {
        get
        {
            return payload;
        }
        private set
        {
            payload = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, PayloadInfo response)
    {
        Payload = response;
        SignalComplete(SuccessStatus);
    }
}
