public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkchr payloads; empty until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchr response)
    {
    }
}
