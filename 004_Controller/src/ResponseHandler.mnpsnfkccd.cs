public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkccd payloads; ignores them by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkccd response)
    {
    }
}
