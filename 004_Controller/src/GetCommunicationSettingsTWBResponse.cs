/// <summary>
/// Records an ErrorData reply in Error and reports SuccessStatus through UpdateStatus. The
/// constructor leaves Error unset.
/// </summary>
public class GetCommunicationSettingsTWBResponse : ResponseHandler {

    public ErrorData Error { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ErrorData response) {
        Error = response;
        UpdateStatus(SuccessStatus);
    }

    public GetCommunicationSettingsTWBResponse() {

    }
}
