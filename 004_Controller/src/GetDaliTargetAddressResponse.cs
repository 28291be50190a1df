/// <summary>
/// Keeps the ToggleData reply and derives IsEnabled from it, then passes SuccessStatus to
/// Complete2.
/// </summary>
public class GetDaliTargetAddressResponse : ResponseHandler {

    public ToggleData Toggle { get; private set; }

    public bool IsEnabled { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ToggleData response) {
        Toggle = response;
        // IsEnabled is true only when the first state of the first entry in the first group equals
        // 1; values such as 0 or 2 give false. This assumes that group, entry and state exist.
        IsEnabled = response.Groups[0].Entries[0].States[0] == 1;
        Complete2(SuccessStatus);
    }

    public GetDaliTargetAddressResponse() {

    }
}
