/*
 * Stores the Offset field of an OffsetResponse and reports success; Offset reads zero before a
 * reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class OffsetHandler : GenericHandlerWithResponse
{
    private ushort offset;
    public ushort Offset
    {
        get
        {
            return offset;
        }
        private set
        {
            offset = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, OffsetResponse response)
    {
        Offset = response.Offset;
        SignalComplete(SuccessStatus);
    }
}
