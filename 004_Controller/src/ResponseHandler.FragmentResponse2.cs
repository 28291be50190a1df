public partial class ResponseHandler
{
    /// <summary>
    /// Empty hook for FragmentResponse2 payloads picked by the dynamic dispatch.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, FragmentResponse2 response)
    {

    }
}
