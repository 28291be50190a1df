/*
 * Wraps one unsigned 16-bit tag that serializes to two bytes of a buffer and is read back from the
 * same two bytes. ToBytes allocates the two bytes that serialLength reports, and FromBytesAt fills
 * a new instance starting at the given offset. Returned offsets let enclosing records place the
 * next field directly after it.
 */
using System;
using System.Text;

public class Tag16 : IRecordSerializer {
    private UInt16 _tag;

    public UInt16 Tag {
        get { return _tag; }
        set { _tag = value; }
    }

    public Tag16() {
    }

    public Tag16(UInt16 inTag) {
        _tag = inTag;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Always consumes 2 bytes. Starting at offset 3, the tag fills offsets 3 and 4, and the
        // method returns 5.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _tag);
        return _cgen_offset;
    }

    public static Tag16 FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Tag16 FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Tag16 value = new Tag16();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The source needs two bytes from the offset onward. The returned offset is 2 past the
        // start.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _tag);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2; //16 bits for _tag
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(16616);
        // The 16-bit tag uses the 16-bit lookup format string rather than the one used for single
        // bytes.
        result = result + StringLookup.GetString(23326) + _tag.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
