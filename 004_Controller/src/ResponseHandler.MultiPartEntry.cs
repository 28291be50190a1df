public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on MultiPartEntry payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, MultiPartEntry response)
    {
    }
}
