public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkchn payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchn response)
    {

    }
}
