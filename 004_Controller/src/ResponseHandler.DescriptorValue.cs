public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for DescriptorValue payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DescriptorValue response)
    {
    }
}
