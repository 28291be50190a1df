namespace Oblania.Controller.Response
{
    /// <summary>
    /// The reply payloads GenericHandlerWithResponse's subclasses override HandleResponse for beside
    /// the overloads GenericHandlerWithResponse.cs declares. As there, a payload a handler does not
    /// override is ignored, and the transaction ends on its status or timeout.
    /// </summary>
    public partial class GenericHandlerWithResponse
    {
        internal virtual void HandleResponse(MessageHeader data, ConfigResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, DataResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, GetBatteryLevelResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, GetPolledMDPClientResponseStatus response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueryEushTriggerSourceResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, QueryUsedRNETMemory response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RUSBGetConfigurationBitrateResponse response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, RUSBGetConfigurationGPIOConfigResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ReportPrimaryKCSClientResponsePayload response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, ResultResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, SendNeuronOtpResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TaskRunnerStatusResp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, KDateRsp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, KTimeRsp response)
        {
        }

        internal virtual void HandleResponse(MessageHeader data, TSetTimeTriggerRsp response)
        {
        }
    }
}
