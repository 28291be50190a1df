public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for ModeData2 payloads; override in a subclass to handle them.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, ModeData2 response)
    {
    }
}
