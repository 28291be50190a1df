/*
 * Holds a single flag byte and maps it to and from one byte of a buffer. serialLength always
 * reports 1, so ToBytes returns a one-element array, and FromBytesAt reads the byte at the given
 * offset into a fresh instance.
 */
using System.Text;

public class Switch : IRecordSerializer {
    private byte _flag;

    public byte Flag {
        get { return _flag; }
        set { _flag = value; }
    }

    public Switch() {
    }

    public Switch(byte inFlag) {
        _flag = inFlag;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Any byte value from 0 to 255 is written unchanged. The result is the offset plus 1,
        // ready for the next field in an enclosing record.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _flag);
        return _cgen_offset;
    }

    public static Switch FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Switch FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Switch value = new Switch();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Overwrites _flag with the byte at the given offset. The source must reach that index or
        // the read fails.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _flag);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _flag
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(30768);
        // The flag is formatted with the lookup format string and preceded by the shared prefix
        // string.
        result = result + StringLookup.GetString(23326) + _flag.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
