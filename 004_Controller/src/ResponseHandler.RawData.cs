public partial class ResponseHandler
{
    /// <summary>
    /// Empty dispatch target for RawData payloads.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, RawData response)
    {
    }
}
