/// <summary>
/// Saves a RecordSet reply in Records, then passes SuccessStatus to Complete2.
/// </summary>
public class RecordHandler : ResponseHandler {

    public RecordSet Records { get; private set; }

    internal override void HandleResponse(ResponseHeader header, RecordSet response) {
        Records = response;
        Complete2(SuccessStatus);
    }
}
