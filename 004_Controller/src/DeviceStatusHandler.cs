/// <summary>
/// Holds the latest device status reply in Status5, starting from an empty payload, and reports
/// success each time a new one replaces it.
/// </summary>
public class DeviceStatusHandler : ResponseHandler
{
    public DeviceStatusPayload Status5 { get; private set; }

    public DeviceStatusHandler()
    {
        Status5 = new DeviceStatusPayload();
    }

    internal override void HandleResponse(ResponseHeader header, DeviceStatusPayload response)
    {
        Status5 = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
