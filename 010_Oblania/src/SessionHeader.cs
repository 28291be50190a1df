/*
 * Encodes an ExtendedByteRecord identity followed by two single bytes, kind and flags, in that
 * order, and decodes them back the same way. The identity writes and reads itself and reports its
 * own size, so the header's total is that size plus 2. ToBytes relies on serialLength for the
 * buffer size. FromBytesAt fills a default instance, whose identity is already created, through
 * deserialize.
 */
using System;
using System.Text;

public class SessionHeader : IRecordSerializer
{
    private ExtendedByteRecord identity;
	private byte kind;
	private byte flags;

    public ExtendedByteRecord Identity
    {
        get { return identity; }
        set { identity = value; }
    }

    public byte Kind
    {
        get { return kind; }
        set { kind = value; }
    }

    public byte Flags
    {
        get { return flags; }
        set { flags = value; }
    }

	public SessionHeader()
	{
        // deserialize reads into this object, so the default header cannot start with a null
        // identity.
        identity = new ExtendedByteRecord();
	}

	public SessionHeader(ExtendedByteRecord identity, byte kind, byte flags)
	{
		this.identity = identity;
		this.kind = kind;
		this.flags = flags;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Identity goes first, so kind and flags sit right after however many bytes it takes.
        _cgen_offset = Identity.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Kind);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
        return _cgen_offset;
    }

    public static SessionHeader FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static SessionHeader FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SessionHeader rval = new SessionHeader();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Identity.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out kind);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out flags);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
        // For example, an identity reporting 6 bytes gives 6 + 1 + 1 = 8.
        rval += Identity.GetSerializedSize();
		rval += 1;
		rval += 1;
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30918);
        retval += Identity.ToString();
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(16616);
		// Kind and flags share the same lookup format entry.
		retval = retval + StringLookup.GetString(23326) + kind.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(30925);
		retval = retval + StringLookup.GetString(23326) + flags.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
