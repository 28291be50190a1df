public partial class ResponseHandler
{
    /// <summary>
    /// Selected for ModelData payloads; does nothing unless overridden.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader header, ModelData response)
    {

    }
}
