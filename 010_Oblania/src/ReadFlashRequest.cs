/*
 * Pairs a 16-bit address with a one-byte length and encodes them as a three-byte payload, address
 * first. ToBytes and FromBytes wrap Serialize and Deserialize around a buffer of SerialLength
 * bytes.
 */
using System;

public class ReadFlashRequest : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	private UInt16 m_dataAddress;
	/// <summary>
	/// Being one byte, the length ranges from 0 to 255.
	/// </summary>
	private Byte m_dataLength;

	public UInt16 DataAddress { get { return m_dataAddress; } set { m_dataAddress = value; } }
	public Byte DataLength { get { return m_dataLength; } set { m_dataLength = value; } }

	public ReadFlashRequest()
	{
	}

	public ReadFlashRequest(
		UInt16 replaceme_this_this_dataAddress,
		Byte replaceme_this_this_dataLength)
	{
		m_dataAddress = replaceme_this_this_dataAddress;
		m_dataLength = replaceme_this_this_dataLength;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	/// <summary>
	/// Address at offset, length at offset + 2; returns offset + 3, so a start of 10 returns 13.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_dataAddress);
		offset = PrimitiveCodec.WriteByte(buf, offset, this.m_dataLength);
		return offset;
	}

	public static ReadFlashRequest FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static ReadFlashRequest FromBytesAt(byte[] buf, int offset)
	{
		ReadFlashRequest ret = new ReadFlashRequest();
		ret.Deserialize(buf, offset);
		return ret;
	}

	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_dataAddress);
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.m_dataLength);
		return offset;
	}

	/// <summary>
	/// 2 for the address plus 1 for the length, always 3.
	/// </summary>
	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt16 );
		size += sizeof( Byte );
		return size;
	}


	/// <summary>
	/// Address as four hex digits, length as two, e.g. {dataAddress: 0x0100, dataLength: 0x10}.
	/// </summary>
	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "dataAddress", "0x" + m_dataAddress.ToString("x4"));
		buf += ", ";
		buf += string.Format("{0}: {1}", "dataLength", "0x" + m_dataLength.ToString("x2"));
		buf += "}\n";
		return buf;
	}
} // end of class
