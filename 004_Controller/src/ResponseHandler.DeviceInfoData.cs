public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for DeviceInfoData payloads; a no-op until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DeviceInfoData response)
    {
    }
}
