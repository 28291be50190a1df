/*
 * Encodes a one-byte kind and then a payload record into a flat buffer, and decodes them back in
 * the same order. serialLength, serialize and deserialize all walk the fields in one fixed
 * sequence, so each offset lines up between writing and reading. The default constructor creates
 * the payload object that deserialize later reads into. ToString assembles a labelled text form
 * from lookup strings.
 */
using System.Text;

public class Notice : IRecordSerializer {
    private byte _kind;
    private FixedByteArrayRecord _payload;

    public byte Kind {
        get { return _kind; }
        set { _kind = value; }
    }

    public FixedByteArrayRecord Payload {
        get { return _payload; }
        set { _payload = value; }
    }

    public Notice() {
        _payload = new FixedByteArrayRecord();
    }

    public Notice(byte inKind, FixedByteArrayRecord inPayload) {
        _kind = inKind;
        // Keeps the given payload reference itself. Later changes to that object change what this
        // notice serializes.
        _payload = inPayload;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _kind);
        // Continues from the offset just past the kind byte. If the payload reports 8 bytes, a
        // write starting at 0 ends at 9.
        _cgen_offset = _payload.SerializeInto(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static Notice FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Notice FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Notice value = new Notice();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The kind must be read first so that the payload's read starts one byte further on,
        // mirroring serialize.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _kind);
        _cgen_offset = _payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _kind
        length += _payload.GetSerializedSize();
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(21758);
        result = result + StringLookup.GetString(23326) + _kind.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30729);
        // The payload provides its own text, which is inserted between the label string and the
        // closing lookup string.
        result += _payload.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
