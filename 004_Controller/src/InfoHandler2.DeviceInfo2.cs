/*
 * Keeps the DeviceInfo2 reply as Info and reports success; no constructor builds a starting Info,
 * so it holds its default until a reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class InfoHandler5 : GenericHandlerWithResponse
{
    private DeviceInfo2 info;

    public DeviceInfo2 Info
    {
        get
        {
            return info;
        }

        private set
        {
            info = value;
        }
    }

    protected override void HandleResponse(MessageHeader header, DeviceInfo2 response)
    {
        Info = response;
        MarkResponseReceived(SuccessStatus);
    }
}
