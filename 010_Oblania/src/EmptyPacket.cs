/// <summary>
/// Frame payload with no content: SerialLength is 0, so ToBytes returns an empty array, and
/// Serialize and Deserialize return the offset unchanged without touching the buffer.
/// </summary>
public class EmptyPacket : IFrameCodec
{
	private int m_dummy;

	public int Dummy { get { return m_dummy; } set { m_dummy = value; } }

	public EmptyPacket()
	{
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	public int Serialize(byte[] buf, int offset)
	{
		return offset;
	}

	public static EmptyPacket FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static EmptyPacket FromBytesAt(byte[] buf, int offset)
	{
		EmptyPacket ret = new EmptyPacket();
		ret.Deserialize(buf, offset);
		return ret;
	}

	public int Deserialize(byte[] buf, int offset)
	{
		return offset;
	}

	public int SerialLength()
	{
		int size = 0;
		return size;
	}


	/// <summary>
	/// Prints as "{}" followed by a newline, matching the empty payload.
	/// </summary>
	public override string ToString()
	{
		string buf = "{";
		buf += "}\n";
		return buf;
	}
} // end of class
