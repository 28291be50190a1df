/*
 * Carries a single 16-bit address as a fixed two-byte frame payload. ToBytes sizes a buffer with
 * SerialLength and fills it with Serialize, while FromBytes and FromBytesAt build an empty
 * instance and let Deserialize read the value back through PrimitiveCodec.
 */
using System;

public class AddressPacket : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	private UInt16 m_address;

	public UInt16 Address { get { return m_address; } set { m_address = value; } }

	public AddressPacket()
	{
	}

	public AddressPacket(
		UInt16 replaceme_this_this_address)
	{
		m_address = replaceme_this_this_address;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	/// <summary>
	/// Writes the address at offset and returns the offset just past it, so calls can be chained;
	/// buf must have two bytes free there.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_address);
		return offset;
	}

	public static AddressPacket FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static AddressPacket FromBytesAt(byte[] buf, int offset)
	{
		AddressPacket ret = new AddressPacket();
		ret.Deserialize(buf, offset);
		return ret;
	}

	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_address);
		return offset;
	}

	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt16 );
		return size;
	}


	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "address", "0x" + m_address.ToString("x4"));
		buf += "}\n";
		return buf;
	}
} // end of class
