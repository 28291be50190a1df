/*
 * Holds the DeviceSetting reply as Setting and reports success. It starts from a new
 * DeviceSetting, so the property is filled before a reply, and each reply replaces it.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class DeviceSettingHandler : GenericHandlerWithResponse
{
    private DeviceSetting setting;

    public DeviceSetting Setting
    {
        get
        {
            return setting;
        }

        private set
        {
            setting = value;
        }
    }

    public DeviceSettingHandler()
    {
        Setting = new DeviceSetting();
    }

    internal override void HandleResponse(MessageHeader header, DeviceSetting response)
    {
        Setting = response;
        MarkResponseReceived(SuccessStatus);
    }
}
