public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on mnpsnfkcie payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcie response)
    {
    }
}
