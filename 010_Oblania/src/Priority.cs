/*
 * Wraps a single byte, called level, that serializes to exactly one byte of a buffer and reads
 * back from one. ToBytes allocates a one-element array and writes into it; FromBytesAt reads a
 * byte at the given offset into a fresh instance.
 */
using System.Text;

public class Priority : IRecordSerializer {
    private byte _level;

    public byte Level {
        get { return _level; }
        set { _level = value; }
    }

    public Priority() {
    }

    public Priority(byte inLevel) {
        _level = inLevel;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Starting at offset n, this writes one byte and returns n+1, which lets an enclosing
        // record place its next field there.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _level);
        return _cgen_offset;
    }

    public static Priority FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Priority FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Priority value = new Priority();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The source array must have a byte at the given offset. The result is that offset plus 1.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _level);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _level
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(16616);
        // The level is formatted with the same lookup format string that the other byte-sized
        // fields use.
        result = result + StringLookup.GetString(23326) + _level.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
