/// <summary>
/// Encodes a three-byte record: a 16-bit key followed by a one-byte tag. Every operation runs the
/// fields in that order over a single offset. ToBytes sizes its buffer from serialLength, and
/// FromBytesAt decodes into a zeroed default instance and returns it without the end offset.
/// </summary>
public class KeyTagPair : IRecordSerializer {
    private ushort key;

    private byte tag;

    public ushort Key {
        get { return key; }
        set { key = value; }
    }

    public byte Tag {
        get { return tag; }
        set { tag = value; }
    }

    public KeyTagPair() {
    }

    public KeyTagPair(ushort key, byte tag) {
        this.key = key;
        this.tag = tag;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    /// <summary>
    /// Starting at offset 4, this fills bytes 4 to 6 and returns 7.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Key);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Tag);
        return _cgen_offset;
    }

    public static KeyTagPair FromBytes(byte[] data) {
        return KeyTagPair.FromBytesAt(data, 0);
    }

    public static KeyTagPair FromBytesAt(byte[] data, int offset) {
        KeyTagPair _cgen_tmp_obj = new KeyTagPair();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    /// <summary>
    /// Key must be read before tag to match serialize; the returned offset lets a caller continue
    /// with whatever follows.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.key);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.tag);
        return _cgen_offset;
    }

    /// <summary>
    /// Constant 3, so any new field must be added here as well as in both codec methods.
    /// </summary>
    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21431);
        _cgen_str += (StringLookup.GetString(23326) + this.Key.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21405);
        _cgen_str += (StringLookup.GetString(23326) + this.Tag.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
