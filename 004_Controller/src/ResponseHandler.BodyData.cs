public partial class ResponseHandler
{
    /// <summary>
    /// Protected, not internal, so only subclasses can override or call it; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, BodyData response)
    {
    }
}
