public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for DescriptorData2 payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DescriptorData2 response)
    {
    }
}
