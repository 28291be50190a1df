public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for mnpsnfkccl payloads; empty until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkccl response)
    {
    }
}
