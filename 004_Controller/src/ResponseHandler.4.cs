public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbvs payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbvs response)
    {
    }
}
