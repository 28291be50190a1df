/*
 * Wraps one ExtendedByteRecord and encodes nothing else, which gives the same bytes as SessionTag
 * for an equal record. serialize, deserialize and serialLength each hand off to the record.
 * ToBytes sizes its buffer through serialLength, and FromBytesAt fills a default instance in
 * place.
 */
using System.Text;

public class SessionToken : IRecordSerializer
{
    private ExtendedByteRecord token;

    public ExtendedByteRecord Token
    {
        get { return token; }
        set { token = value; }
    }

	public SessionToken()
	{
        // Created here because deserialize reads into the existing record instead of replacing it,
        // so a default token is never null when read.
        token = new ExtendedByteRecord();
	}

	public SessionToken(ExtendedByteRecord token)
	{
		this.token = token;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Token.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static SessionToken FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static SessionToken FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SessionToken rval = new SessionToken();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Token.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
        rval += Token.GetSerializedSize();
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(30896);
        retval += Token.ToString();
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
