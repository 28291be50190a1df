public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for mnpsnfkbyk payloads picked at run time.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbyk response)
    {

    }
}
