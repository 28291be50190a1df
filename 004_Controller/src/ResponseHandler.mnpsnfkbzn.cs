public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbzn payloads; a no-op until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbzn response)
    {
        
    }
}
