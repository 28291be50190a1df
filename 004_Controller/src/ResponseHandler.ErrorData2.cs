public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook chosen for ErrorData2 payloads; a subclass supplies any handling.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ErrorData2 response)
    {
    }
}
