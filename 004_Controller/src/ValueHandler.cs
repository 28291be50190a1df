/*
 * Takes the Value out of a ConfigValueReply, keeps it as Value and reports success; nothing is set
 * before a reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class ValueHandler : GenericHandlerWithResponse
{
    private ConfigValue currentValue;
    public ConfigValue Value
    {
        get
        {
            return currentValue;
        }
        private set
        {
            currentValue = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, ConfigValueReply response)
    {
        Value = response.Value;
        SignalComplete(SuccessStatus);
    }
}
