public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ProductVersionReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProductVersionReply response)
    {

    }
}
