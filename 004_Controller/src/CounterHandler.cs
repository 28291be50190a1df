/*
 * Stores the Counter field of a CounterInfo reply and reports success; Counter reads zero before
 * any reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class CounterHandler : GenericHandlerWithResponse
{
    private uint counter;
    public uint Counter
    {
        get
        {
            return counter;
        }
        private set
        {
            counter = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, CounterInfo response)
    {
        Counter = response.Counter;
        SignalComplete(SuccessStatus);
    }
}
