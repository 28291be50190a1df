public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcba payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcba response)
    {
    }
}
