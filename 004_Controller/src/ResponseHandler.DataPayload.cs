public partial class ResponseHandler
{
    /// <summary>
    /// Empty dispatch target for DataPayload; a subclass override supplies the handling.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DataPayload response)
    {
    }
}
