/// <summary>
/// Unwraps a DetailResponse and stores only its inner Detail. Detail starts as an empty
/// DetailData3, so it is not null before a reply arrives.
/// </summary>
public class GetCommunicationSettingsResponse : ResponseHandler {

    public DetailData3 Detail { get; private set; }

    public GetCommunicationSettingsResponse() {
        Detail = new DetailData3();
    }

    internal override void HandleResponse(ResponseHeader header, DetailResponse response) {
        Detail = response.Detail;
        UpdateStatus(SuccessStatus);
    }
}
