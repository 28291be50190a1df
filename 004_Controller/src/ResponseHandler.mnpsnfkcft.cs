public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for mnpsnfkcft payloads; a no-op until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcft response)
    {

    }
}
