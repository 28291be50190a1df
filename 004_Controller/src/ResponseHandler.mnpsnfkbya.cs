public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbya payloads; empty until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbya response)
    {
    }
}
