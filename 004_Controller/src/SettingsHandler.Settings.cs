/*
 * Replaces Settings with every settings reply and then reports success, keeping only the latest
 * reply.
 */
using static Oblania.Types.GeneratedRecords;

public partial class SettingsHandler : ResponseHandler
{
    public SettingsReply Settings { get; private set; }

    internal override void HandleResponse(ResponseHeader header, SettingsReply response)
    {
        Settings = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
