/*
 * Carries a 16-bit address, a one-byte length and up to MaxDataLength (16) data bytes, encoded in
 * that order. Each data loop stops at the smaller of DataLength and 16, which keeps SerialLength,
 * Serialize, Deserialize and ToString in step. ToBytes sizes its buffer from SerialLength before
 * calling Serialize, so both must apply the same cap.
 */
using System;
using System.Linq;

public class WriteXDataRequest : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	public const uint MaxDataLength = 16;
	private UInt16 m_dataAddress;
	private Byte m_dataLength;
	private Byte[] m_writeData;

	public UInt16 DataAddress { get { return m_dataAddress; } set { m_dataAddress = value; } }
	public Byte DataLength { get { return m_dataLength; } set { m_dataLength = value; } }
	public Byte[] WriteData { get { return m_writeData; } set { m_writeData = value; } }

	public WriteXDataRequest()
	{
		// Deserialize fills this array in place, so instances made by FromBytesAt can take up to
		// 16 bytes.
		m_writeData = new Byte[16];
	}

	/// <summary>
	/// Stores the given array as is; it needs at least min(DataLength, 16) elements for Serialize
	/// and ToString.
	/// </summary>
	public WriteXDataRequest(
		UInt16 replaceme_this_this_dataAddress,
		Byte replaceme_this_this_dataLength,
		Byte[] replaceme_this_this_writeData)
	{
		m_dataAddress = replaceme_this_this_dataAddress;
		m_dataLength = replaceme_this_this_dataLength;
		m_writeData = replaceme_this_this_writeData;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_dataAddress);
		offset = PrimitiveCodec.WriteByte(buf, offset, this.m_dataLength);
		for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
		{
			offset = PrimitiveCodec.WriteByte(buf, offset, this.m_writeData[i]);
		}
		return offset;
	}

	public static WriteXDataRequest FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static WriteXDataRequest FromBytesAt(byte[] buf, int offset)
	{
		WriteXDataRequest ret = new WriteXDataRequest();
		ret.Deserialize(buf, offset);
		return ret;
	}

	/// <summary>
	/// Reads address, length, then that many bytes up to 16; with length 20 it consumes 3 + 16 = 19
	/// bytes, and DataLength stays 20.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_dataAddress);
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.m_dataLength);
		for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
		{
			offset = PrimitiveCodec.ReadByte(buf, offset, out this.m_writeData[i]);
		}
		return offset;
	}

	/// <summary>
	/// Three header bytes plus the capped data count: length 4 gives 7.
	/// </summary>
	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt16 );
		size += sizeof( Byte );
		size += (int)Math.Min((uint)m_dataLength, MaxDataLength);
		return size;
	}


	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "dataAddress", "0x" + m_dataAddress.ToString("x4"));
		buf += ", ";
		buf += string.Format("{0}: {1}", "dataLength", "0x" + m_dataLength.ToString("x2"));
		buf += ", ";
		{
			string delim = "[";
			buf += string.Format("{0}: ", "writeData");
			for(int i = 0; i < m_dataLength && i < MaxDataLength; i++)
			{
				buf += delim;
				buf += "0x" + m_writeData[i].ToString("x2");
				delim = ", ";
			}
			buf += "]";
		}
		buf += "}\n";
		return buf;
	}
} // end of class
