/*
 * Wraps a single ushort port and converts it to and from a 2-byte field that is written and read
 * through BigEndianCodec. serialize and deserialize take a start offset and return the offset
 * after the field, so the port can be chained with other records in one buffer. ToBytes allocates
 * serialLength bytes, and FromBytesAt returns a new instance without its end offset.
 */
using System.Text;

public class PortNumber : IRecordSerializer
{
    private ushort port;

    public ushort Port
    {
        get { return port; }
        set { port = value; }
    }

	public PortNumber()
	{
	}

	public PortNumber(ushort port)
	{
		this.port = port;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Port);
        return _cgen_offset;
    }

    public static PortNumber FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static PortNumber FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        PortNumber rval = new PortNumber();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out port);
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
		// The port text uses the same lookup entries and format entry as ChannelConfig's port, so
		// the two print the port alike.
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30907);
		retval = retval + StringLookup.GetString(23326) + port.ToString(StringLookup.GetString(23325));
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
