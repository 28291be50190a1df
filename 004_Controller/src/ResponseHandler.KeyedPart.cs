public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on KeyedPart payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, KeyedPart response)
    {
    }
}
