/*
 * Reads an image validate-and-apply reply. It takes the status, sets IsEnabled when the forced
 * field is non-zero, copies the CRC field into ModeValue, and then signals completion.
 */
using Oblania.Controller.Response;

public class ModeStatusHandler : SetupStatusHandler
{
    public bool IsEnabled { get; set; }

    public ushort ModeValue { get; set; }

    internal override void HandleResponse(
        MessageHeader header,
        ValidateAndApplyImage response
        )
    {
        this.Status7 = (STATUS_CODE) response.status;
        this.IsEnabled = response.forced != 0;
        this.ModeValue = response.CRC;
        SignalComplete(SuccessStatus);
    }
}
