/// <summary>
/// Wraps one AnalogCommandFrame, passing serialize, deserialize and serialLength straight through,
/// so its byte form adds nothing to the frame's; ToString wraps the frame's text in {payload: ...}.
/// </summary>
public class AnalogPayloadWrapper: SerializableBase {
    private AnalogCommandFrame payload;
    public AnalogCommandFrame Payload {
        get { return payload; }
        set { payload = value; }
    }

    /// <summary>
    /// The default frame gives deserialize an object to fill; newPayload in the other constructor
    /// is stored without a null check, though every method dereferences Payload.
    /// </summary>
    public AnalogPayloadWrapper() {
        payload = new AnalogCommandFrame();
    }

    public AnalogPayloadWrapper(AnalogCommandFrame newPayload) {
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

    public static AnalogPayloadWrapper FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static AnalogPayloadWrapper FromBytesAt(byte[] data, int offset) {
        AnalogPayloadWrapper result = new AnalogPayloadWrapper();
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
