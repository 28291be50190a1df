public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for MetadataData payloads; empty by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, MetadataData response)
    {

    }
}
