/*
 * Adds an empty, overridable dispatch target for mnpsnfkbvk payloads.
 */
using Oblania.Generated;

public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkbvk response)
    {
    }
}
