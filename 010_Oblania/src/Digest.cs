/*
 * Keeps a 16-byte value and converts it to and from a flat byte buffer, and also builds a text
 * form from lookup strings. ToBytes sizes a new array with serialLength and fills it through
 * serialize. FromBytes and FromBytesAt create a default instance and then overwrite its bytes with
 * deserialize. Each write or read returns the next free offset, so an enclosing record can chain
 * its fields one after another.
 */
using System.Text;

public class Digest : IRecordSerializer {
    public const uint BlockSize = 16u;

    private byte[] _bytes;

    public byte[] Bytes {
        get { return _bytes; }
        set { _bytes = value; }
    }

    public Digest() {
        _bytes = new byte[BlockSize];
    }

    /// <summary>
    /// Stores the caller's array itself rather than a copy, so a change made through either
    /// reference shows in both. serialize and deserialize index elements 0 to 15 of it.
    /// </summary>
    public Digest(byte[] inBytes) {
        _bytes = inBytes;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Writes exactly 16 bytes, the same count as BlockSize and serialLength. Starting at
        // offset 4, it returns 20.
        for (int index = 0; index < 16; index ++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _bytes[index]);
        }
        return _cgen_offset;
    }

    public static Digest FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Digest FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Digest value = new Digest();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int index = 0; index < 16; index ++) {
            // Reads into the existing _bytes array element by element, so the array must already
            // exist and hold at least 16 slots.
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _bytes[index]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 16; //8 bit elements of _bytes
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(30726);
        // The first separator is applied before the first byte and is then swapped for a different
        // one, so the items after the first use a second separator.
        string _cgen_sep0 = StringLookup.GetString(23497);
        for (int index0 = 0; index0 < 16; index0 ++) {
            result += _cgen_sep0;
            result = result + StringLookup.GetString(23326) + _bytes[index0].ToString(StringLookup.GetString(23495));
            _cgen_sep0 = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
