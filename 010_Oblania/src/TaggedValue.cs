/*
 * Encodes a tag byte followed by a 4-byte unsigned value, 5 bytes in all, and decodes them back in
 * that order. serialize and deserialize take a start offset and return the offset after the value,
 * so a record written at offset 10 ends at 15.
 */
using System.Text;

public class TaggedValue : IRecordSerializer
{
    private byte tag;
    private uint value;

    public byte Tag
    {
        get { return tag; }
        set { tag = value; }
    }

    public uint Value
    {
        get { return this.value; }
        // The field shares its name with the setter's implicit value parameter, so "this." is
        // required here. Without it, the setter would assign the parameter to itself.
        set { this.value = value; }
    }

	public TaggedValue()
	{
	}

	public TaggedValue(byte tag, uint value)
	{
		this.tag = tag;
		this.value = value;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Tag);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }

    public static TaggedValue FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static TaggedValue FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        TaggedValue rval = new TaggedValue();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out tag);
        // Here "out value" refers to the field, since deserialize has no parameter or local of
        // that name.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out value);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		rval += 1;
		rval += 4;
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30872);
		retval = retval + StringLookup.GetString(23326) + tag.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(30860);
		// Tag and value use different format entries. The value's entry is the one WideCounter
		// uses for its 4-byte count.
		retval = retval + StringLookup.GetString(23326) + value.ToString(StringLookup.GetString(23549));
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
