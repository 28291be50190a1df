/*
 * Records whether a message went out over Zigbee. The flag is set only when the reported status is
 * Success.
 */
using Oblania.Controller.Response;

public class ZigbeeSendSetupHandler : SetupStatusHandler
{

    public override void HandleMessageSentStatus(Oblania.Generated.OblaniaStatus status)
    {
        this.MessageSentOverZigbee = status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success;
    }
}
