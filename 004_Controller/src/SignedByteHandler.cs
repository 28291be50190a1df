/// <summary>
/// Copies the value from a signed byte response into Value and then marks the handler successful;
/// Value can also be set directly.
/// </summary>
public class SignedByteHandler : ResponseHandler {
    private sbyte value;

    public sbyte Value {
        get {
            return this.value;
        }

        set {
            this.value = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, SignedByteResponse response) {
        Value = response.Value;
        UpdateStatus( HandlerStatus.Success);
    }
}
