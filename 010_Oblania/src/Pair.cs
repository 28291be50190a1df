/*
 * Packs two single bytes into a two-byte buffer and reads them back, with first at the lower
 * offset and second right after it. serialize and deserialize each advance the offset by one per
 * field, and serialLength always reports 2, which ToBytes uses to allocate its array. The default
 * constructor leaves both bytes at zero until deserialize overwrites them.
 */
using System.Text;

public class Pair : IRecordSerializer {
    private byte _first;
    private byte _second;

    public byte First {
        get { return _first; }
        set { _first = value; }
    }

    public byte Second {
        get { return _second; }
        set { _second = value; }
    }

    public Pair() {
    }

    public Pair(byte inFirst, byte inSecond) {
        _first = inFirst;
        _second = inSecond;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _first);
        // Starting at offset 6, _first goes to 6, _second goes to 7, and the method returns 8.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _second);
        return _cgen_offset;
    }

    public static Pair FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Pair FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Pair value = new Pair();
        // The end offset is dropped here, but it is always the start offset plus 2.
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _first);
        // The reading order mirrors serialize. Swapping these two lines would exchange the values
        // of First and Second on a round trip.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _second);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _first
        length += 1; //8 bits for _second
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22406);
        // Each byte is formatted with a lookup format string and preceded by a shared prefix
        // string. The second field gets its own label after the separator.
        result = result + StringLookup.GetString(23326) + _first.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30956);
        result = result + StringLookup.GetString(23326) + _second.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
