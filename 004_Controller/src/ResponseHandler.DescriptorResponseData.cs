public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for DescriptorResponseData payloads; the empty body ignores them by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DescriptorResponseData response)
    {

    }
}
