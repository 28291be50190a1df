/*
 * Adds an empty, overridable dispatch target for mnpsnfkcfn payloads.
 */
using Oblania.Generated;

public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcfn response)
    {

    }
}
