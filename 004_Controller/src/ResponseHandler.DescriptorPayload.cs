public partial class ResponseHandler
{
    /// <summary>
    /// Runs when the payload is a DescriptorPayload; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, DescriptorPayload response)
    {
    }
}
