/*
 * Keeps a DeviceStatus reply, exposed through the Status3 property, and reports success. It starts
 * from a new DeviceStatus, so the property has a value before any reply arrives.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class DeviceStatusHandler2 : GenericHandlerWithResponse
{
    private DeviceStatus status;

    public DeviceStatus Status3
    {
        get
        {
            return status;
        }

        private set
        {
            status = value;
        }
    }

    public DeviceStatusHandler2()
    {
        Status3 = new DeviceStatus();
    }

    internal override void HandleResponse(MessageHeader header, DeviceStatus response)
    {
        Status3 = response;
        MarkResponseReceived(SuccessStatus);
    }
}
