public partial class ResponseHandler
{
    /// <summary>
    /// Dispatch target for ResponsePacket payloads; the empty body ignores them.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ResponsePacket response)
    {
    }
}
