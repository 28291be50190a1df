public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbvz payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbvz response)
    {
    }
}
