public partial class ResponseHandler
{
    /// <summary>
    /// Empty by default; override to act on ParameterReply payloads from dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ParameterReply response)
    {

    }
}
