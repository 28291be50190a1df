public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkceu payloads; does nothing until a subclass overrides it.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkceu response)
    {

    }
}
