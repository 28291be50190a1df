/*
 * Holds one uint count and converts it to and from a 4-byte field through BigEndianCodec. Like the
 * other records, serialize and deserialize take a start offset and return the one just past the
 * field, so a counter written at offset 3 ends at 7. ToBytes allocates the fixed 4 bytes that
 * serialLength reports.
 */
using System.Text;

public class WideCounter : IRecordSerializer
{
    private uint count;

    public uint Count
    {
        get { return count; }
        set { count = value; }
    }

	public WideCounter()
	{
	}

	public WideCounter(uint count)
	{
		this.count = count;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Count);
        return _cgen_offset;
    }

    public static WideCounter FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static WideCounter FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        WideCounter rval = new WideCounter();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out count);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		rval += 4;
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30889);
		// Formatted with the same lookup format entry as TaggedValue's value, unlike
		// ShortCounter's count.
		retval = retval + StringLookup.GetString(23326) + count.ToString(StringLookup.GetString(23549));
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
