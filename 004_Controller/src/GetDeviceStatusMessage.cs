/// <summary>
/// Saves a RawData reply in the public field Raw and reports success through UpdateStatus.
/// </summary>
public class GetDeviceStatusMessage : ResponseHandler {
    public RawData Raw;
    internal override void HandleResponse(ResponseHeader header, RawData response) {
        Raw = response;
        UpdateStatus(SuccessStatus);
    }
}
