public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkchx payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchx response)
    {
    }
}
