public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkbzy payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbzy response)
    {
        
    }
}
