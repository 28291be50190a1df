/// <summary>
/// Keeps the OptionData reply in Option, then passes SuccessStatus to Complete2.
/// </summary>
public class GetCommunicationSettingsRHASSResponse : ResponseHandler {

    public OptionData Option { get; private set; }

    internal override void HandleResponse(ResponseHeader header, OptionData response) {
        Option = response;
        Complete2(SuccessStatus);
    }
}
