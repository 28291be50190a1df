public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbxm payloads; empty unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbxm response)
    {
    }
}
