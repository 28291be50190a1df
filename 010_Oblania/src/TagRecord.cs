/// <summary>
/// Holds one 16-bit tag and converts it to and from a fixed two-byte form. serialize and
/// deserialize each handle only that one value and return the offset reached, so the record can be
/// embedded in a larger buffer by chaining offsets. serialLength is the constant 2 that ToBytes
/// uses to size its array. FromBytes creates a default instance with tag zero, overwrites it by
/// deserializing, and discards the end offset.
/// </summary>
public class TagRecord : IRecordSerializer
{
    private ushort tag;

    public ushort Tag
    {
        get { return this.tag; }
        set { this.tag = value; }
    }

    public TagRecord()
    {
    }

    public TagRecord(ushort tag)
    {
        this.tag = tag;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Tag);
        return _cgen_offset;
    }

    public static TagRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static TagRecord FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        TagRecord temp = new TagRecord();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.tag);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //tag

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " CommandID = " + this.Tag.ToString("D");
        ret += "}";
        return ret;
    }
}
