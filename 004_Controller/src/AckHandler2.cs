/*
 * Marks the request successful as soon as a battery level response arrives, without keeping any of
 * its content.
 */
using Oblania.Controller.Response;

public class AckHandler2 : GenericHandlerWithResponse
{
    internal override void HandleResponse(MessageHeader header, GetBatteryLevelResponse response)
    {
        this.MarkResponseReceived(SuccessStatus);
    }
}
