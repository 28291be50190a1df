/*
 * Has the same layout as StatusRegisterRecord: a single unsigned 32-bit word, written and read as
 * four bytes through PrimitiveCodec at a caller-given offset. SerialLength is a constant 4.
 */
using System.Linq;
using System.Text;

public class StatusWordRecord : IGroupCodec
{
	uint status; public uint StatusWord { get { return status; } set { status = value; } }
	public StatusWordRecord() { }
	public StatusWordRecord(uint status_iovar)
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
		offset = PrimitiveCodec.WriteUInt32(buf, offset, StatusWord);
		return offset;
	}
	/// <summary>
	/// Reads from offset zero and drops the end offset, so use Deserialize for a word embedded in a
	/// larger message.
	/// </summary>
	public static StatusWordRecord FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static StatusWordRecord FromBytesAt(byte[] buf, int offset)
	{
		StatusWordRecord myStatusWordRecord = new StatusWordRecord();
		myStatusWordRecord.Deserialize(buf, offset);
		return myStatusWordRecord;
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
	/// Shows the word as eight lowercase hex digits, so 65535 prints as "0x0000ffff".
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("status: ");
		buf.Append("0x"+StatusWord.ToString("x8"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
