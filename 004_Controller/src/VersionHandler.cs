/*
 * Keeps a FirmwareInfo reply as Firmware, copies its Version into a property of its own, then
 * reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class VersionHandler : GenericHandlerWithResponse
{
    private uint version;

    private FirmwareInfo firmware;

    public uint Version
    {
        get
        {
            return version;
        }

        private set
        {
            version = value;
        }
    }

    public FirmwareInfo Firmware
    {
        get
        {
            return firmware;
        }

        private set
        {
            firmware = value;
        }
    }

    /// <summary>
    /// Version starts at 0, so a reading of zero can also mean no reply has come yet; Firmware is
    /// not set here.
    /// </summary>
    public VersionHandler()
    {
        Version = 0u;
    }

    internal override void HandleResponse(MessageHeader header, FirmwareInfo response)
    {
        Firmware = response;
        Version = response.Version;
        MarkResponseReceived(SuccessStatus);
    }
}
