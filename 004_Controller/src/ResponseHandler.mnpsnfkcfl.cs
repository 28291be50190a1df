public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for mnpsnfkcfl payloads selected at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcfl response)
    {
    }
}
