public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ProductDetailsReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ProductDetailsReply response)
    {
    }
}
