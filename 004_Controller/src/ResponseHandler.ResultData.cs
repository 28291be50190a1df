public partial class ResponseHandler
{
    /// <summary>
    /// Chosen for ResultData payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ResultData response)
    {
    }
}
