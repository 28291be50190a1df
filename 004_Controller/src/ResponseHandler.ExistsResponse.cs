public partial class ResponseHandler
{
    /// <summary>
    /// Selected for ExistsResponse payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, ExistsResponse response)
    {
        
    }
}
