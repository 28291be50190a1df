public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for mnpsnfkcaw payloads selected at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcaw response)
    {

    }
}
