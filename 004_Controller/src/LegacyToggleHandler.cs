/// <summary>
/// Reads EnableState from a LegacyResponse into LegacyMode and reports success. LegacyMode is
/// backed by _message, and its HandleResponse override is protected.
/// </summary>
public class LegacyToggleHandler : ResponseHandler {
    private ProtocolEnums.TEnableOrDisableLegacyEnum _message;

    public ProtocolEnums.TEnableOrDisableLegacyEnum LegacyMode {
        get { return _message; }
        private set { _message = value; }
    }

    protected override void HandleResponse(ResponseHeader header, LegacyResponse response) {
        LegacyMode = response.EnableState;
        UpdateStatus(SuccessStatus);
    }
}
