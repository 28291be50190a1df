/// <summary>
/// Wraps one byte as a one-byte record. serialize writes Value at the given offset and returns
/// offset + 1, deserialize reads it back the same way, and ToBytes and FromBytes apply these to a
/// standalone one-byte array at offset 0.
/// </summary>
public class SingleByteValue2 : IRecordSerializer {
    private byte value;

    public byte Value {
        get { return this.value; }
        // The this qualifier is required because the setter's implicit parameter is also named
        // value; without it the setter would assign value to itself.
        set { this.value = value; }
    }

    public SingleByteValue2() {
    }

    public SingleByteValue2(byte value) {
        this.value = value;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Value);
        return _cgen_offset;
    }

    public static SingleByteValue2 FromBytes(byte[] data) {
        return SingleByteValue2.FromBytesAt(data, 0);
    }

    public static SingleByteValue2 FromBytesAt(byte[] data, int offset) {
        SingleByteValue2 _cgen_tmp_obj = new SingleByteValue2();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.value);
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 1;
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21445);
        _cgen_str += (StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
