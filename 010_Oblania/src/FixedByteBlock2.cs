/// <summary>
/// Encodes a fixed 17-byte record: one tag byte followed by exactly 16 data bytes, with no count on
/// the wire. serialize and deserialize walk the fields in the same order with a running offset and
/// return the position after the record. serialLength is constant and ToBytes uses it to allocate
/// its buffer. FromBytesAt decodes into a default-built instance whose 16-byte Data array receives
/// the bytes in place. Unlike the counted blocks, every loop runs all 16 indexes whatever the
/// contents.
/// </summary>
public class FixedByteBlock2 : IRecordSerializer {
    public const uint FixedLength = 16;

    private byte tag;

    private byte[] data;

    public byte Tag {
        get { return tag; }
        set { tag = value; }
    }

    public byte[] Data {
        get { return data; }
        set { data = value; }
    }

    public FixedByteBlock2() {
        this.data = new byte[FixedLength];
    }

    /// <summary>
    /// Data is kept by reference; an array shorter than 16 throws in serialize, deserialize or
    /// ToString, since all three index up to 15.
    /// </summary>
    public FixedByteBlock2(byte tag, byte[] data) {
        this.tag = tag;
        this.data = data;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Tag);
        // Data.Length is not consulted: a longer array still has only its first 16 bytes written.
        for (int _cgen_i = 0; (_cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public static FixedByteBlock2 FromBytes(byte[] source) {
        return FixedByteBlock2.FromBytesAt(source, 0);
    }

    public static FixedByteBlock2 FromBytesAt(byte[] source, int offset) {
        FixedByteBlock2 _cgen_tmp_obj = new FixedByteBlock2();
        _cgen_tmp_obj.deserialize(source, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.tag);
        for (int _cgen_i = 0; (_cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 1;
        // 1 + 16 = 17 for every instance, which keeps ToBytes and serialize in agreement.
        _cgen_sub_count += 16;
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21391);
        _cgen_str += (StringLookup.GetString(23326) + this.Tag.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19649);
        string _cgen_sep = StringLookup.GetString(23497);
        // Prints all 16 data bytes, using the same first-then-later separator switch as the
        // counted blocks.
        for (int _cgen_i = 0; (_cgen_i < 16); _cgen_i++) {
            _cgen_str += _cgen_sep;
            _cgen_str += (StringLookup.GetString(23326) + this.Data[_cgen_i].ToString(StringLookup.GetString(23495)));
            _cgen_sep = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
