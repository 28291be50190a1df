/*
 * Holds the DeviceData reply as Data and reports success once it arrives.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public partial class DataHandler : GenericHandlerWithResponse
{
    private DeviceData data;
    public DeviceData Data
    {
        get
        {
            return data;
        }
        private set
        {
            data = value;
        }
    }

    /// <summary>
    /// Starts from an empty DeviceData and clears DataFlag and DataLength, so all three hold values
    /// before any reply.
    /// </summary>
    public DataHandler()
    {
        Data = new DeviceData();
        this.DataFlag = 0;
        this.DataLength = 0;
    }

    internal override void HandleResponse(MessageHeader header, DeviceData response)
    {
        Data = response;
        MarkResponseReceived(SuccessStatus);
    }
}
