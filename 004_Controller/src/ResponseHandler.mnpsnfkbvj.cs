public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkbvj payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbvj response)
    {
    }
}
