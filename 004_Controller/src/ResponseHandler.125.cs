public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcig payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcig response)
    {
    }
}
