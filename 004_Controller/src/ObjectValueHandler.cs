/// <summary>
/// Copies the config data from an object response into Data and then marks the handler successful;
/// Data can also be set from outside.
/// </summary>
public class ObjectValueHandler : ResponseHandler {
    private ConfigData2 data;

    public ConfigData2 Data {
        get {
            return data;
        }

        set {
            data = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ObjectResponse response) {
        Data = response.Data;
        UpdateStatus( HandlerStatus.Success);
    }
}
