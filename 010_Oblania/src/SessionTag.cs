/*
 * Wraps one ExtendedByteRecord so that its bytes are exactly the record's own encoding, with no
 * added field; size, write and read are all passed to the record. FromBytesAt fills a default
 * instance whose record is created up front, and ToBytes sizes the buffer from the record's
 * reported size.
 */
using System.Text;

public class SessionTag : IRecordSerializer
{
    private ExtendedByteRecord tag;

    public ExtendedByteRecord Tag
    {
        get { return tag; }
        set { tag = value; }
    }

	public SessionTag()
	{
        // Created here because deserialize reads into the existing record instead of replacing it.
        tag = new ExtendedByteRecord();
	}

	public SessionTag(ExtendedByteRecord tag)
	{
		this.tag = tag;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Tag.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static SessionTag FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static SessionTag FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SessionTag rval = new SessionTag();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Tag.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
        rval += Tag.GetSerializedSize();
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		// SessionToken uses the same lookup entry, so a tag and a token holding equal records
		// print the same text.
		retval += StringLookup.GetString(30896);
        retval += Tag.ToString();
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
