using Oblania.Generated;

namespace Oblania.Controller.Response
{
    /// <summary>
    /// Allows for messages that expect a response that may or may not be generated. 
    /// 
    /// For example, a message that is sent to multiple destinations (such as a Discover to all Light/Docker nodes), the recipients decide themselves whether or not to generate a response 
    /// message.
    /// </summary>
    public class GenericHandlerWithMultipleResponses : GenericHandlerWithResponse
    {
        protected override void ProcessTimeout()
        {
            // A local message, or one never sent over serial, had no node to answer, so the
            // timeout is reported as node not found.
            if ((MessageType == TransactionType.Local) || (!MessageSentOverSerial))
            {
                OblaniaStatus cng = new OblaniaStatus();
                cng.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.LIGHTING_NODE_NOT_FOUND;
                SignalComplete(cng);
                return;
            }
            else if (!MessageSentOverZigbee)
            {
                OblaniaStatus cng = new OblaniaStatus();
                cng.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.LIGHTING_NODE_COMMS_ERROR;
                SignalComplete(cng);
                return;
            }
            else
            {
                // Once the message is on Zigbee, recipients decide whether to answer, so silence
                // counts as success.
                OblaniaStatus cng = new OblaniaStatus();
                cng.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.SUCCESS;
                SignalComplete(cng);
            }
        }
    }
}
