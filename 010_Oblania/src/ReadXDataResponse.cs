/*
 * Carries a one-byte length followed by up to MaxDataLength (16) data bytes. Every loop here runs
 * while i is below both DataLength and 16, so Serialize, Deserialize, SerialLength and ToString
 * agree on how many data bytes exist.
 */
using System;
using System.Linq;

public class ReadXDataResponse : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	public const uint MaxDataLength = 16;
	private Byte m_dataLength;
	private Byte[] m_readData;

	public Byte DataLength { get { return m_dataLength; } set { m_dataLength = value; } }
	public Byte[] ReadData { get { return m_readData; } set { m_readData = value; } }

	public ReadXDataResponse()
	{
		// FromBytesAt relies on this 16-slot array, since Deserialize writes into it rather than
		// allocating.
		m_readData = new Byte[16];
	}

	/// <summary>
	/// Keeps the caller's array itself; it must hold at least min(DataLength, 16) bytes, or
	/// Serialize will index past its end.
	/// </summary>
	public ReadXDataResponse(
		Byte replaceme_this_this_dataLength,
		Byte[] replaceme_this_this_readData)
	{
		m_dataLength = replaceme_this_this_dataLength;
		m_readData = replaceme_this_this_readData;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	/// <summary>
	/// The length byte is written as stored, so DataLength 20 produces 20 followed by 16 data
	/// bytes, 17 bytes in all.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, this.m_dataLength);
		for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
		{
			offset = PrimitiveCodec.WriteByte(buf, offset, this.m_readData[i]);
		}
		return offset;
	}

	public static ReadXDataResponse FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static ReadXDataResponse FromBytesAt(byte[] buf, int offset)
	{
		ReadXDataResponse ret = new ReadXDataResponse();
		ret.Deserialize(buf, offset);
		return ret;
	}

	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.m_dataLength);
		for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
		{
			offset = PrimitiveCodec.ReadByte(buf, offset, out this.m_readData[i]);
		}
		return offset;
	}

	/// <summary>
	/// One length byte plus the capped count: DataLength 5 gives 6, DataLength 40 gives 17.
	/// </summary>
	public int SerialLength()
	{
		int size = 0;
		size += sizeof( Byte );
		size += (int)Math.Min((uint)m_dataLength, MaxDataLength);
		return size;
	}


	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "dataLength", "0x" + m_dataLength.ToString("x2"));
		buf += ", ";
		{
			string delim = "[";
			buf += string.Format("{0}: ", "readData");
			for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
			{
				buf += delim;
				buf += "0x" + m_readData[i].ToString("x2");
				delim = ", ";
			}
			buf += "]";
		}
		buf += "}\n";
		return buf;
	}
} // end of class
