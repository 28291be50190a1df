public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcaz payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcaz response)
    {

    }
}
