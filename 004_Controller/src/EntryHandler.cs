/// <summary>
/// Saves an EntryData reply in EntryValue, then passes SuccessStatus to Complete2.
/// </summary>
public class EntryHandler : ResponseHandler {

    public EntryData EntryValue { get; private set; }

    internal override void HandleResponse(ResponseHeader header, EntryData response) {
        EntryValue = response;
        Complete2(SuccessStatus);
    }
}
