public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkbxu payloads; a no-op unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxu response)
    {
    }
}
