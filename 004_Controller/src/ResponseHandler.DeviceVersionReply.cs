public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on DeviceVersionReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DeviceVersionReply response)
    {
    }
}
