public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on DeviceStatusPayload payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DeviceStatusPayload response)
    {
    }
}
