/// <summary>
/// Copies the value from a short response into Count and then marks the handler successful; Count
/// can also be set directly.
/// </summary>
public class ShortValueHandler : ResponseHandler {
    private ushort count;

    public ushort Count {
        get {
            return count;
        }

        set {
            count = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ShortResponse response) {
        Count = response.Value;
        UpdateStatus( HandlerStatus.Success);
    }
}
