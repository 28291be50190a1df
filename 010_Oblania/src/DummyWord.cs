/*
 * Wraps a single 16-bit value and moves it to and from a 2-byte layout through PrimitiveCodec.
 * ToByteArray allocates serialLength bytes and serializes at offset 0. FromBytesAt creates an
 * empty instance and deserializes into it, ignoring the offset where reading ends.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class DummyWord : SerializableBase
{
    private ushort dummy;

    public ushort Dummy { get { return dummy; } set { dummy = value; } }

    public DummyWord()
    {
    }

    public DummyWord(ushort dummy)
    {
        this.dummy = dummy;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Dummy);

        return _cgen_offset;
    }

    public static DummyWord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static DummyWord FromBytesAt(byte[] bytes, int offset)
    {
        DummyWord _cgen_obj = new DummyWord();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    /// <summary>
    /// Reads 2 bytes at the offset and returns the offset advanced by 2, so 6 becomes 8.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dummy);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "dummy: ";
        // The x4 format pads to four hex digits, so 10 prints as 0x000a rather than 0xa.
        outStr += "0x"+this.Dummy.ToString("x4");

        outStr += "}\n";
        return outStr;
    }
}
