/*
 * Reads the Counter field of a CounterInfo reply but keeps it as Total, then reports success;
 * Total reads zero before a reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class TotalHandler : GenericHandlerWithResponse
{
    private uint total;
    public uint Total
    {
        get
        {
            return total;
        }
        private set
        {
            total = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, CounterInfo response)
    {
        Total = response.Counter;
        SignalComplete(SuccessStatus);
    }
}
