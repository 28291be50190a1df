/// <summary>
/// Wraps one AnalogSettingsCommand and adds nothing to the encoding: serialize, deserialize and
/// serialLength all forward to the body, so the encoded bytes are exactly the body's. ToString
/// wraps the body's text in StringLookup fragments.
/// </summary>
public class AnalogSettingsEnvelope : IRecordSerializer {
    private AnalogSettingsCommand body;

    public AnalogSettingsCommand Body {
        get {
            return body;
        }
        set {
            body = value;
        }
    }

    public AnalogSettingsEnvelope() {
        // The default body gives FromBytesAt an object to decode into; body must be non-null
        // before any encode, decode or length call.
        body = new AnalogSettingsCommand();
    }

    public AnalogSettingsEnvelope(AnalogSettingsCommand body) {
        // The body is kept by reference, so later changes to it show up in the next serialize.
        this.body = body;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Body.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static AnalogSettingsEnvelope FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static AnalogSettingsEnvelope FromBytesAt(byte[] data, int offset) {
        AnalogSettingsEnvelope a = new AnalogSettingsEnvelope();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Body.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += Body.serialLength();
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(20540);
        a += Body.ToString();
        a += StringLookup.GetString(24020);
        return a;
    }
}
