/*
 * Takes the Label out of a LabelReply, keeps it as Label and reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class LabelHandler : GenericHandlerWithResponse
{
    private LabelInfo label;
    public LabelInfo Label
    {
        get
        {
            return label;
        }
        private set
        {
            label = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, LabelReply response)
    {
        Label = response.Label;
        SignalComplete(SuccessStatus);
    }
}
