/// <summary>
/// Keeps a ModeData2 reply in Mode and reports success. Its HandleResponse override is protected
/// rather than internal.
/// </summary>
public class GetScheduleConfigurationResponse : ResponseHandler {

    public ModeData2 Mode { get; private set; }
    protected override void HandleResponse(ResponseHeader header, ModeData2 response) {
        Mode = response;
        UpdateStatus(SuccessStatus);
    }

    public GetScheduleConfigurationResponse() {
    }
}
