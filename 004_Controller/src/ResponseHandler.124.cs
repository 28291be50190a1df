public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcif payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcif response)
    {
    }
}
