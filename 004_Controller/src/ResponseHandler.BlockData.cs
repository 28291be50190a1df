public partial class ResponseHandler
{
    /// <summary>
    /// Selected by the dynamic dispatch for BlockData payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, BlockData response)
    {
    }
}
