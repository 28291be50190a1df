public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for DetailData, reachable only from subclasses; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, DetailData response)
    {
    }
}
