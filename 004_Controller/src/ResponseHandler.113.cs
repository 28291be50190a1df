public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcgo payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcgo response)
    {

    }
}
