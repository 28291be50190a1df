/*
 * Keeps the id from an id response and signals completion with success status.
 */
using Oblania.Controller.Response;

public class IdResponseHandler : GenericHandlerWithResponse
{
    public ushort Id { get; private set; }
    internal override void HandleResponse(MessageHeader header, IdResponse response)
    {
        this.Id = response.id;

        SignalComplete(SuccessStatus);
    }

}
