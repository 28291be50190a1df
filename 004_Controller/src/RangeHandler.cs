/*
 * Takes the Range out of a RangeResponse, keeps it as Range and reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class RangeHandler : GenericHandlerWithResponse
{
    private RangeInfo range;
    public RangeInfo Range
    {
        get
        {
            return range;
        }
        private set
        {
            range = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, RangeResponse response)
    {
        Range = response.Range;
        SignalComplete(SuccessStatus);
    }
}
