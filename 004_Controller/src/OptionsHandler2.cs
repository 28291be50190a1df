/*
 * Holds a MacAddress as Options, either a new one or one given at construction. The Address of an
 * OptionsMessage reply replaces it, and then success is reported.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class OptionsHandler2 : GenericHandlerWithResponse
{
    private MacAddress options;
    public MacAddress Options
    {
        get
        {
            return options;
        }
        private set
        {
            options = value;
        }
    }

    public OptionsHandler2()
    {
        Options = new MacAddress();
    }

    /// <summary>
    /// Lets a caller seed Options with a known value, which stays in place if no reply arrives.
    /// </summary>
    public OptionsHandler2(MacAddress initialOptions)
    {
        Options = initialOptions;
    }

    internal override void HandleResponse(MessageHeader header, OptionsMessage response)
    {
        Options = response.Address;
        MarkResponseReceived(SuccessStatus);
    }
}
