/*
 * Holds one ushort count and converts it to and from a 2-byte field through BigEndianCodec. It
 * uses the same offset-in, offset-out contract as the other records, so it can be placed anywhere
 * in a larger buffer. serialLength is the fixed 2, which ToBytes uses to size its buffer.
 */
using System.Text;

public class ShortCounter : IRecordSerializer
{
    private ushort count;

    public ushort Count
    {
        get { return count; }
        set { count = value; }
    }

	public ShortCounter()
	{
	}

	public ShortCounter(ushort count)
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
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        return _cgen_offset;
    }

    public static ShortCounter FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static ShortCounter FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ShortCounter rval = new ShortCounter();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		rval += 2;
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30881);
		// The count is formatted with the same lookup format entry used for ports, not the one
		// used for WideCounter's 4-byte count.
		retval = retval + StringLookup.GetString(23326) + count.ToString(StringLookup.GetString(23325));
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
