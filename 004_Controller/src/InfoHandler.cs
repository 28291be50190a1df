/// <summary>
/// Unwraps an InfoResponse, keeps its Info, and reports SuccessStatus.
/// </summary>
public class InfoHandler6 : ResponseHandler {

    public InfoData Info { get; private set; }

    internal override void HandleResponse(ResponseHeader header, InfoResponse response) {
        Info = response.Info;
        UpdateStatus(SuccessStatus);
    }
}
