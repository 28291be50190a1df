public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for DeviceInfoResponse payloads; only subclasses can override it; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, DeviceInfoResponse response)
    {
    }
}
