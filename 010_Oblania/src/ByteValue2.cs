/// <summary>
/// Wraps one byte as a record. serialize writes it through BigEndianCodec.WriteByte, deserialize
/// reads it straight into the backing field, and serialLength reports the single byte that both of
/// them use. ToByteArray and FromBytes/FromBytesAt are conveniences over that pair, and ToString
/// joins looked-up text around the value, formatted with a looked-up format string.
/// </summary>
public class ByteValue2 : IRecordSerializer {
    private byte value;
    public byte Value {
        get {
            return this.value;
        }
        set {
            this.value = value;
        }
    }
    public ByteValue2() {
    }
    public ByteValue2(byte value) {
        this.value = value;
    }
    /// <summary>
    /// The buffer is sized by serialLength, which is always 1 here, so serialize fills it exactly
    /// and its returned offset can be ignored.
    /// </summary>
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }
    public static ByteValue2 FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static ByteValue2 FromBytesAt(byte[] bytes, int offset) {
        ByteValue2 result = new ByteValue2();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out value);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length++;
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21844);
        text = text + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(24020);
        return text;
    }
}
