/// <summary>
/// Pairs a TaggedPayload2 header with an unsigned 32-bit value, laid out header first and then the
/// value as four bytes. serialize, deserialize and serialLength walk the same two fields in the
/// same order, each carrying the running offset or size forward. Because of that, the buffer
/// ToByteArray sizes with serialLength is filled exactly. The header is read into the existing
/// instance made by the default constructor.
/// </summary>
public class HeaderWithValue : IRecordSerializer {
    private TaggedPayload2 header;
    private uint value;
    public TaggedPayload2 Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    public uint Value {
        get {
            return this.value;
        }
        set {
            this.value = value;
        }
    }
    public HeaderWithValue() {
        header = new TaggedPayload2();
    }
    public HeaderWithValue(TaggedPayload2 header, uint value) {
        this.header = header;
        this.value = value;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Header.SerializeTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }
    public static HeaderWithValue FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static HeaderWithValue FromBytesAt(byte[] bytes, int offset) {
        HeaderWithValue result = new HeaderWithValue();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The order must match serialize: the value starts wherever the header's ReadFrom stops.
        _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out value);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += Header.GetSerializedSize();
        // Four bytes for the uint, matching WriteUInt32 and ReadUInt32.
        length += 4;
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21903);
        text += Header.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22036);
        text = text + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        text += StringLookup.GetString(24020);
        return text;
    }
}
