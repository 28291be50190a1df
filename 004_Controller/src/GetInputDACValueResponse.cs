/// <summary>
/// Copies the single byte from a ByteResponse into Value and passes SuccessStatus to Complete2.
/// </summary>
public class GetInputDACValueResponse : ResponseHandler {
    private byte _value;
    public byte Value { get { return _value; } private set { _value = value; } }

    internal override void HandleResponse(ResponseHeader header, ByteResponse response) {
        Value = response.Value;
        Complete2(SuccessStatus);
    }
}
