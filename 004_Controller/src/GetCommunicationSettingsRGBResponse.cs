/// <summary>
/// Stores a ConfigData reply in Config and reports success. Config is created empty in the
/// constructor, so it is not null before a response arrives.
/// </summary>
public class GetCommunicationSettingsRGBResponse : ResponseHandler {

    public ConfigData Config { get; private set; }

    public GetCommunicationSettingsRGBResponse() {
        Config = new ConfigData();
    }

    internal override void HandleResponse(ResponseHeader header, ConfigData response) {
        Config = response;
        UpdateStatus(SuccessStatus);
    }
}
