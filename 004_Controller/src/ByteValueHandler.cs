/// <summary>
/// Copies the byte from a byte response into Value and then marks the handler successful; Value can
/// also be set directly.
/// </summary>
public class ByteValueHandler : ResponseHandler {
    private byte value;

    public byte Value {
        get {
            return this.value;
        }

        set {
            this.value = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ByteResponse2 response) {
        Value = response.Value;
        UpdateStatus( HandlerStatus.Success);
    }
}
