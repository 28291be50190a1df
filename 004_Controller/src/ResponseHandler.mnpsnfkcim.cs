public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for mnpsnfkcim payloads selected at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcim response)
    {
    }
}
