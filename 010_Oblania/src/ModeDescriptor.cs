/*
 * Pairs a mode byte with a BytePairSet descriptor and converts them to and from bytes: one byte of
 * mode, then the descriptor's own encoding. The layout is ChannelConfig's without the leading
 * 2-byte port. ToBytes sizes the buffer with serialLength before serialize fills it. FromBytesAt
 * fills a default instance through deserialize and discards the end offset that deserialize
 * returns.
 */
using System.Text;

public class ModeDescriptor : IRecordSerializer
{
    private byte mode;
    private BytePairSet descriptor;

    public byte Mode
    {
        get { return mode; }
        set { mode = value; }
    }

    public BytePairSet Descriptor
    {
        get { return descriptor; }
        set { descriptor = value; }
    }

	public ModeDescriptor()
	{
        // This is needed because deserialize and serialLength call into the existing descriptor
        // instead of creating one.
        descriptor = new BytePairSet();
	}

	public ModeDescriptor(byte mode, BytePairSet descriptor)
	{
		this.mode = mode;
		this.descriptor = descriptor;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
        // The descriptor starts right after the mode byte and returns its own end offset, which
        // becomes this record's end.
        _cgen_offset = Descriptor.SerializeInto(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ModeDescriptor FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static ModeDescriptor FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ModeDescriptor rval = new ModeDescriptor();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode);
        _cgen_offset = Descriptor.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		// One byte is counted for Mode. For example, a descriptor of 6 bytes gives a total of 7.
		rval += 1;
        rval += Descriptor.GetSerializedSize();
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(20110);
		retval = retval + StringLookup.GetString(23326) + mode.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(22051);
        retval += Descriptor.ToString();
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
