public partial class ResponseHandler
{
    /// <summary>
    /// Empty dispatch target for DeviceInfo payloads; override to act on them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DeviceInfo response)
    {
    }
}
