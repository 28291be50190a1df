public partial class ResponseHandler
{
    /// <summary>
    /// Chosen when the payload's runtime type is BufferData; a no-op until overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, BufferData response)
    {

    }
}
