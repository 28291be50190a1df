/*
 * Carries one unsigned 32-bit value, stored in m_i32Celsius, as a four-byte payload, built and
 * parsed through the ToBytes, Serialize, FromBytes and Deserialize path.
 */
using System;

public class TemperatureReading : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	private UInt32 m_i32Celsius;

	public UInt32 Celsius { get { return m_i32Celsius; } set { m_i32Celsius = value; } }

	public TemperatureReading()
	{
	}

	public TemperatureReading(
		UInt32 replaceme_this_this_i32Celsius)
	{
		m_i32Celsius = replaceme_this_this_i32Celsius;
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	/// <summary>
	/// Writes the four bytes at offset and returns offset + 4.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(buf, offset, this.m_i32Celsius);
		return offset;
	}

	public static TemperatureReading FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static TemperatureReading FromBytesAt(byte[] buf, int offset)
	{
		TemperatureReading ret = new TemperatureReading();
		ret.Deserialize(buf, offset);
		return ret;
	}

	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buf, offset, out this.m_i32Celsius);
		return offset;
	}

	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt32 );
		return size;
	}


	/// <summary>
	/// Shows the raw value as eight hex digits, so 25 prints as 0x00000019, with no conversion.
	/// </summary>
	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "i32Celsius", "0x" + m_i32Celsius.ToString("x8"));
		buf += "}\n";
		return buf;
	}
} // end of class
