/*
 * Stores one 32-bit unsigned status register value and moves it to and from a fixed four-byte
 * record through PrimitiveCodec. Serialize and Deserialize take an offset and return the position
 * after the four bytes, and the static FromBytes helpers build a new record from a buffer.
 */
using System.Linq;
using System.Text;

public class StatusRegisterRecord : IGroupCodec
{
	/// <summary>
	/// All 32 bits are kept as given, and this class reads no meaning into individual bits.
	/// </summary>
	uint status; public uint StatusRegister { get { return status; } set { status = value; } }
	public StatusRegisterRecord() { }
	public StatusRegisterRecord(uint status_iovar)
	{
		this.status = status_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(buf, offset, StatusRegister);
		return offset;
	}
	public static StatusRegisterRecord FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static StatusRegisterRecord FromBytesAt(byte[] buf, int offset)
	{
		StatusRegisterRecord myStatusRegisterRecord = new StatusRegisterRecord();
		myStatusRegisterRecord.Deserialize(buf, offset);
		return myStatusRegisterRecord;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buf, offset, out this.status);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 4; // status
		return total;
	}
	/// <summary>
	/// Padded to eight hex digits, so 0x80 prints as "0x00000080".
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("status: ");
		buf.Append("0x"+StatusRegister.ToString("x8"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
