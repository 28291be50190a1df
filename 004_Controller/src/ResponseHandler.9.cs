public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbwc payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbwc response)
    {
    }
}
