public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for RecordData payloads; does nothing by default.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, RecordData response)
    {

    }
}
