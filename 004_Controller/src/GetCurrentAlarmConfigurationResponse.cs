/// <summary>
/// Stores a ConfigBlock reply in Block and reports success. Block is created empty by the
/// constructor, so it is never null before a response.
/// </summary>
public class GetCurrentAlarmConfigurationResponse : ResponseHandler {

    public ConfigBlock Block { get; private set; }

    public GetCurrentAlarmConfigurationResponse() {
        Block = new ConfigBlock();
    }

    internal override void HandleResponse(ResponseHeader header, ConfigBlock response) {
        Block = response;
        UpdateStatus(SuccessStatus);
    }
}
