public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbxn payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxn response)
    {
    }
}
