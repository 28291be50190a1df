/// <summary>
/// Encodes a fixed run of 16 bytes with no length prefix, writing and reading them one at a time
/// through BigEndianCodec, so serialLength never varies. The default constructor allocates the
/// 16-byte array that deserialize writes into. ToString lists each byte using a looked-up format
/// string.
/// </summary>
public class Hash16Block : IRecordSerializer {
    public const uint DigestLength = 16u;
    private byte[] digest;
    public byte[] Digest {
        get { return digest; }
        set { digest = value; }

    }
    public Hash16Block() {
        digest = new byte[16];
    }
    /// <summary>
    /// The array is stored as given. serialize and ToString index 16 bytes, so a shorter array
    /// throws IndexOutOfRangeException and bytes past the sixteenth are ignored.
    /// </summary>
    public Hash16Block(byte[] digest) {
        this.digest = digest;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        for (int i = 0; i < 16; ++i) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Digest[i]);
        }
        return _cgen_offset;
    }

    public static Hash16Block FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    public static Hash16Block FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Hash16Block block = new Hash16Block();
        block.deserialize(_cgen_src, _cgen_offset);
        return block;
    }
    /// <summary>
    /// Reads exactly 16 bytes, whatever follows them in the source.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int _i = 0; _i < 16; ++_i) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.digest[_i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += 16;
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32695);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 16; i++) {
            result += separator;
            result = result + StringLookup.GetString(23326) + Digest[i].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
