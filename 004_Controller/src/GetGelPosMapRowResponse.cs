/// <summary>
/// Stores a CounterData reply in Counter, then passes SuccessStatus to Complete2.
/// </summary>
public class GetGelPosMapRowResponse : ResponseHandler {

    public CounterData Counter { get; private set; }

    public uint Serial { get; private set; }

    public bool IsLocked { get; private set; }

    internal override void HandleResponse(ResponseHeader header, CounterData response) {
        Counter = response;
        Complete2(SuccessStatus);
    }

    public GetGelPosMapRowResponse() {

    }
}
