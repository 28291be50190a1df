public partial class ResponseHandler
{
    /// <summary>
    /// Runs for LinkData payloads; a no-op unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, LinkData response)
    {

    }
}
