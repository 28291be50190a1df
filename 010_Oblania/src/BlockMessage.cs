/*
 * Handles a fixed 17-byte record: one header byte followed by exactly 16 block bytes, written and
 * read in that order through BigEndianCodec. ToBytes sizes a buffer from serialLength and fills it
 * with serialize. FromBytes builds a default instance, whose 16-byte array receives the data, and
 * runs deserialize on it. ToString renders both fields as JSON-like text.
 */
using System;
using System.Text;

public class BlockMessage : IRecordSerializer {

    /// <summary>
    /// Declared length of Block. The loops below use the literal 16, so changing this constant
    /// alone leaves the wire format unchanged.
    /// </summary>
    public const uint BlockSize = 16;
    private Byte _header;
    public Byte Header { get { return _header; } set { _header = value; } }
    public Byte[] Block { get; set; }

    public BlockMessage() { Block = new Byte[16]; }

    /// <summary>
    /// Stores the given array as-is. serialize and ToString index 16 entries, so the array must
    /// hold at least 16 bytes.
    /// </summary>
    public BlockMessage(Byte Header, Byte[] Block)
    {
        this.Header = Header;
        this.Block = Block;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    /// <summary>
    /// Returns the offset just past the record, which is the start offset plus 17, so calls can be
    /// chained.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Header);
        for (int _i2 = 0; _i2 < 16; _i2++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Block[_i2]);
        }
        return _cgen_offset;

    }

    public static BlockMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static BlockMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        BlockMessage _cgen_tmp = new BlockMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _header);
        // Reads into the existing Block array, so FromBytes relies on the default constructor's
        // 16-byte allocation.
        for (int _i2 = 0; _i2 < 16; _i2++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out Block[_i2]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Always 1 + 16 = 17, whatever the field values are.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 1;
                _cgen_tmp += 16;
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"numRemote\": ";
        _cgen_tmp += StringLookup.GetString(23326) + Header.ToString(StringLookup.GetString(23495));
        _cgen_tmp += ", ";
        _cgen_tmp += "\"remoteMAC\": [";
        String _sep3 = " ";
        // Prints all 16 entries, each preceded by the separator: a space before the first entry
        // and a comma before each later one.
        for (int _i3 = 0; _i3 < 16; _i3++) {
            _cgen_tmp += _sep3;
            _cgen_tmp += StringLookup.GetString(23326) + Block[_i3].ToString(StringLookup.GetString(23495));
            _sep3 = ", ";
        }
        _cgen_tmp += "]";
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
