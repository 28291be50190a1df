public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcfp payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcfp response)
    {
    }
}
