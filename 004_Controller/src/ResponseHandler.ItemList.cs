public partial class ResponseHandler
{
    /// <summary>
    /// Protected overload for ItemList payloads, overridable only in subclasses; empty.
    /// </summary>
    protected virtual void HandleResponse(ResponseHeader header, ItemList response)
    {
    }
}
