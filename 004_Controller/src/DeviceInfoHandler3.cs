/*
 * Keeps the latest bitrate reply and the latest GPIO configuration reply, each in its own
 * property, and reports success when either type arrives.
 */
using Oblania.Controller.Response;

  public class DeviceInfoHandler3 : GenericHandlerWithResponse {
    private RUSBGetConfigurationBitrateResponse _RUSBGetConfigurationBitrateResponse;
    private RUSBGetConfigurationGPIOConfigResp _RUSBGetConfigurationGPIOConfigResp;
    public RUSBGetConfigurationBitrateResponse DeviceInfo {
      get { return _RUSBGetConfigurationBitrateResponse; }
      private set { _RUSBGetConfigurationBitrateResponse = value; }
    }
    public RUSBGetConfigurationGPIOConfigResp BootInfo {
      get { return _RUSBGetConfigurationGPIOConfigResp; }
      private set { _RUSBGetConfigurationGPIOConfigResp = value; }
    }
    /// <summary>
    /// Both properties start as empty response objects, so reading them before any reply gives a
    /// default object rather than null.
    /// </summary>
    public DeviceInfoHandler3() {
      DeviceInfo = new RUSBGetConfigurationBitrateResponse();
      BootInfo = new RUSBGetConfigurationGPIOConfigResp();
    }

    internal override void HandleResponse(MessageHeader header, RUSBGetConfigurationBitrateResponse response) {
      DeviceInfo = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    /// <summary>
    /// Each overload marks success on its own; nothing here tracks whether both reply types have
    /// arrived.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, RUSBGetConfigurationGPIOConfigResp response) {
      BootInfo = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
