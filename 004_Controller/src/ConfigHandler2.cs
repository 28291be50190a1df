/*
 * Keeps the most recent ConfigResp delivered to this handler, starting from an empty ConfigResp,
 * and reports success status once one arrives.
 */
using Oblania.Controller.Response;

  public class ConfigHandler2 : GenericHandlerWithResponse {
    private ConfigResp _ConfigResp;
    public ConfigResp Config {
      get { return _ConfigResp; }
      private set { _ConfigResp = value; }
    }
    public ConfigHandler2() {
      Config = new ConfigResp();
    }

    internal override void HandleResponse(MessageHeader header, ConfigResp response) {
      Config = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
