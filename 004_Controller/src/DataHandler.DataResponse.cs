/*
 * Records a data response's bytes, length and flag on the handler, then marks the response
 * received with success status.
 */
using Oblania.Controller.Response;

public partial class DataHandler : GenericHandlerWithResponse
{
    public ushort DataLength { get; private set; }
    public byte DataFlag { get; private set; }
    public byte[] DataBytes { get; private set; }

    internal override void HandleResponse(MessageHeader header, DataResponse response)
    {
        ResponseReceived = true;
        // Assigns the response's array reference itself rather than a copy.
        DataBytes = response.data;
        DataLength = response.length;
        DataFlag = response.flag;

        MarkResponseReceived(SuccessStatus);
    }
}
