public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcas payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcas response)
    {
    }
}
