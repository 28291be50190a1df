/// <summary>
/// Keeps a StatusData reply in Status2 and reports success. Status2 starts as an empty StatusData.
/// </summary>
public class ObjectHandler : ResponseHandler {

    public StatusData Status2 { get; private set; }

    public ObjectHandler() {
        Status2 = new StatusData();
    }

    internal override void HandleResponse(ResponseHeader header, StatusData response) {
        Status2 = response;
        UpdateStatus(SuccessStatus);
    }
}
