public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for BlockData2 payloads; empty, so they are ignored by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, BlockData2 response)
    {

    }
}
