/// <summary>
/// Reads the filter mode out of a FilterResponse and reports success through UpdateStatus.
/// </summary>
public class FilterModeHandler : ResponseHandler {

    public ProtocolEnums.TShowFilterMode FilterMode { get; private set; }

    internal override void HandleResponse(ResponseHeader header, FilterResponse response) {
        FilterMode = response.FilterMode;

        UpdateStatus(SuccessStatus);
    }
}
