/*
 * Wraps one 32-bit token as a four-byte payload. ToBytes allocates SerialLength bytes and
 * Serialize fills them, while FromBytes and FromBytesAt create an empty instance and let
 * Deserialize read the value through PrimitiveCodec.
 */
using System;

public class SensorToken : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	private UInt32 m_token;

	public UInt32 Token { get { return m_token; } set { m_token = value; } }

	public SensorToken()
	{
	}

	public SensorToken(
		UInt32 replaceme_this_this_token)
	{
		m_token = replaceme_this_this_token;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(buf, offset, this.m_token);
		return offset;
	}

	public static SensorToken FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static SensorToken FromBytesAt(byte[] buf, int offset)
	{
		SensorToken ret = new SensorToken();
		ret.Deserialize(buf, offset);
		return ret;
	}

	/// <summary>
	/// Consumes four bytes starting at offset and returns offset + 4.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buf, offset, out this.m_token);
		return offset;
	}

	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt32 );
		return size;
	}


	/// <summary>
	/// Prints the token as eight hex digits, e.g. {token: 0x0000002a} for 42.
	/// </summary>
	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "token", "0x" + m_token.ToString("x8"));
		buf += "}\n";
		return buf;
	}
} // end of class
