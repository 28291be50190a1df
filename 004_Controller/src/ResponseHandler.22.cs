public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbxl payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxl response)
    {
    }
}
