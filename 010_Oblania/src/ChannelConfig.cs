/*
 * Holds a port, a mode byte and a BytePairSet descriptor and converts them to and from a byte
 * buffer in that fixed order. ToBytes asks serialLength for the total size, allocates exactly that
 * much and lets serialize fill it. FromBytesAt builds a default instance and has deserialize fill
 * its fields in place. serialize and deserialize each take a start offset and return the offset
 * just past what they handled, so records can be chained in one buffer.
 */
using System.Text;

public class ChannelConfig : IRecordSerializer
{
    private ushort port;
    private byte mode;
    private BytePairSet descriptor;

    public ushort Port
    {
        get { return port; }
        set { port = value; }
    }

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

	public ChannelConfig()
	{
        // deserialize reads into this existing object rather than replacing it, so the default
        // instance must start with a non-null descriptor.
        descriptor = new BytePairSet();
	}

	public ChannelConfig(ushort port, byte mode, BytePairSet descriptor)
	{
		this.port = port;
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
        // Port is written first, then Mode, then the descriptor; deserialize reads them in the
        // same order so that the offsets line up.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Port);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
        _cgen_offset = Descriptor.SerializeInto(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ChannelConfig FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static ChannelConfig FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ChannelConfig rval = new ChannelConfig();
        // The end offset returned by deserialize is dropped here, so a caller that needs to know
        // where the record ends must call deserialize itself.
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out port);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode);
        _cgen_offset = Descriptor.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		// The fixed counts 2 and 1 must match the bytes written for Port and Mode. For example, a
		// descriptor reporting 4 bytes gives 2 + 1 + 4 = 7.
		rval += 2;
		rval += 1;
        rval += Descriptor.GetSerializedSize();
		return rval;
	}

	public override string ToString()
	{
		// Text pieces come from StringLookup entries. Port and mode are formatted with format
		// strings from the same table, and the descriptor adds its own text.
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30907);
		retval = retval + StringLookup.GetString(23326) + port.ToString(StringLookup.GetString(23325));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(22406);
		retval = retval + StringLookup.GetString(23326) + mode.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(22051);
        retval += Descriptor.ToString();
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
