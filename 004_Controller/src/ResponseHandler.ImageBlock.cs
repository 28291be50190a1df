public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ImageBlock payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, ImageBlock response)
    {
    }
}
