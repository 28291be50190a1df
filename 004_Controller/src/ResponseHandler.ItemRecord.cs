public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for ItemRecord payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ItemRecord response)
    {

    }
}
