/*
 * Carries a single unsigned 16-bit value that is written to and read from two consecutive bytes of
 * a buffer. serialLength fixes the size at 2, ToBytes allocates that, and FromBytes or FromBytesAt
 * build a default instance and fill it through deserialize. The end offset returned by serialize
 * and deserialize lets this value sit inside larger records.
 */
using System;
using System.Text;

public class Token : IRecordSerializer {
    private UInt16 _value;

    public UInt16 Value {
        get { return _value; }
        set { _value = value; }
    }

    public Token() {
    }

    public Token(UInt16 inValue) {
        _value = inValue;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Values from 0 to 65535 all fit in the 2 bytes. Writing at offset 0 returns 2.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _value);
        return _cgen_offset;
    }

    public static Token FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Token FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Token value = new Token();
        // The end offset from deserialize is not returned. It is always the start offset plus 2.
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _value);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2; //16 bits for _value
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(30768);
        // The value is formatted with the 16-bit lookup format string after the shared prefix
        // string.
        result = result + StringLookup.GetString(23326) + _value.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
