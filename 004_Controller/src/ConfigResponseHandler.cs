/*
 * Holds the device configuration from a DeviceConfig reply and reports success. It starts from a
 * freshly built DeviceConfig, so Config has a value before any reply, and the reply replaces it
 * wholesale.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class ConfigResponseHandler : GenericHandlerWithResponse
{
    private DeviceConfig config;

    public DeviceConfig Config
    {
        get
        {
            return config;
        }

        private set
        {
            config = value;
        }
    }

    public ConfigResponseHandler()
    {
        Config = new DeviceConfig();
    }

    protected override void HandleResponse(MessageHeader header, DeviceConfig response)
    {
        Config = response;
        MarkResponseReceived(SuccessStatus);
    }
}
