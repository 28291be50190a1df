/*
 * Stores the Identifier field of an IdentifierInfo reply and reports success; Identifier reads
 * zero before a reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class IdentifierHandler : GenericHandlerWithResponse
{
    private ushort identifier;
    public ushort Identifier
    {
        get
        {
            return identifier;
        }
        private set
        {
            identifier = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, IdentifierInfo response)
    {
        Identifier = response.Identifier;
        SignalComplete(SuccessStatus);
    }
}
