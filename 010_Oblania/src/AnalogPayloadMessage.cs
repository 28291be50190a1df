/// <summary>
/// Wraps one AnalogCommandFrame and hands serializing, decoding and length to it, so its byte form
/// is exactly the frame's bytes; only ToString adds an outer {payload: ...} layer.
/// </summary>
public class AnalogPayloadMessage: SerializableBase {
    private AnalogCommandFrame payload;
    public AnalogCommandFrame Payload {
        get { return payload; }
        set { payload = value; }
    }

    /// <summary>
    /// The default frame gives deserialize an object to fill; the other constructor stores
    /// newPayload without a null check, and every method dereferences Payload.
    /// </summary>
    public AnalogPayloadMessage() {
        payload = new AnalogCommandFrame();
    }

    public AnalogPayloadMessage(AnalogCommandFrame newPayload) {
        payload = newPayload;
    }

    public byte[] ToBytes() {
        byte[] result = new byte[serialLength()];
        serialize(result, 0);

        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static AnalogPayloadMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static AnalogPayloadMessage FromBytesAt(byte[] data, int offset) {
        AnalogPayloadMessage result = new AnalogPayloadMessage();
        result.deserialize(data, offset);

        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;

        length += Payload.serialLength();
        return length;
    }

    public override string ToString() {
        string result = "{";

        result += "payload: ";
        result += Payload.ToString();
        result += "}\n";

        return result;
    }
}
