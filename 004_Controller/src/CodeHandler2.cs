/*
 * Stores the Code field of a CodeInfo reply and reports success; Code stays zero until a reply
 * arrives.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class CodeHandler2 : GenericHandlerWithResponse
{
    private ushort code;
    public ushort Code
    {
        get
        {
            return code;
        }
        private set
        {
            code = value;
        }
    }


    internal override void HandleResponse(MessageHeader header, CodeInfo response)
    {
        Code = response.Code;
        SignalComplete(SuccessStatus);
    }
}
