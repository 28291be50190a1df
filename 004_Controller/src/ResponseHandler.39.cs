public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbyl payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbyl response)
    {
    }
}
