public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for mnpsnfkbxo payloads selected at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbxo response)
    {
    }
}
