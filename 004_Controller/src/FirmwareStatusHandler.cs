/*
 * Reads the firmware status from a FirmwareStatusMessage reply into FirmwareStatus and reports
 * success; before a reply the property holds the enum's default value.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class FirmwareStatusHandler : GenericHandlerWithResponse
{
    private ProtocolEnums.TK3150FWStatus firmwareStatus;

    public ProtocolEnums.TK3150FWStatus FirmwareStatus
    {
        get
        {
            return firmwareStatus;
        }

        private set
        {
            firmwareStatus = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, FirmwareStatusMessage response)
    {
        FirmwareStatus = response.Firmware;
        SignalComplete(SuccessStatus);
    }
}
