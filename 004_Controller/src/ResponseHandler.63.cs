public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcau payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcau response)
    {

    }
}
