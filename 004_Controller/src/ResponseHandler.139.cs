public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcjt payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcjt response)
    {
    }
}
