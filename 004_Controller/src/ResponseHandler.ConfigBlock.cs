public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for ConfigBlock payloads; empty unless a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ConfigBlock response)
    {

    }
}
