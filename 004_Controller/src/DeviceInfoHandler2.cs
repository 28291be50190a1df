/*
 * Stores the device-info reply for one request. A default empty DeviceInfoResponse stands in until
 * the reply arrives, which replaces it and marks the request as successfully answered.
 */
using Oblania.Controller.Response;
using Oblania.Generated;

public class DeviceInfoHandler2 : GenericHandlerWithResponse
{
    private DeviceInfoResponse myResponse;

    public DeviceInfoResponse DeviceInfo
    {
        get { return myResponse; }

        private set { myResponse = value; }
    }

    public DeviceInfoHandler2()
    {
        DeviceInfo = new DeviceInfoResponse();
    }


    internal override void HandleResponse(MessageHeader header, DeviceInfoResponse response)
    {
        DeviceInfo = response;
        MarkResponseReceived(SuccessStatus);
    }
}
