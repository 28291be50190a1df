/*
 * Carries a single 16-bit unsigned start address and encodes it as a two-byte record through
 * PrimitiveCodec's UInt16 helpers. Serialize and Deserialize take and return an offset, and
 * ToBytes and FromBytesAt wrap them for a standalone buffer or for a read at a given offset.
 */
using System.Linq;
using System.Text;

public class StartAddressInfo : IGroupCodec
{
	ushort start_address; public ushort StartAddress { get { return start_address; } set { start_address = value; } }
	public StartAddressInfo() { }
	public StartAddressInfo(ushort start_address_iovar)
	{
		this.start_address = start_address_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		// The byte order within the two bytes is whatever PrimitiveCodec.WriteUInt16 uses, and
		// ReadUInt16 in Deserialize must match it for a round trip.
		offset = PrimitiveCodec.WriteUInt16(buf, offset, StartAddress);
		return offset;
	}
	public static StartAddressInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static StartAddressInfo FromBytesAt(byte[] buf, int offset)
	{
		StartAddressInfo myStartAddressInfo = new StartAddressInfo();
		myStartAddressInfo.Deserialize(buf, offset);
		return myStartAddressInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.start_address);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 2; // start_address
		return total;
	}
	/// <summary>
	/// Printed as four lowercase hex digits, so address 2560 shows as "0x0a00".
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("start_address: ");
		buf.Append("0x"+StartAddress.ToString("x4"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
