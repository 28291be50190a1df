/*
 * Stores a count of seconds as an unsigned 32-bit value and encodes it as a four-byte record
 * through PrimitiveCodec. Construction, Serialize, Deserialize and the static FromBytes helpers
 * all act on that one field.
 */
using System.Linq;
using System.Text;

public class ElapsedTime : IGroupCodec
{
	uint seconds; public uint Seconds { get { return seconds; } set { seconds = value; } }
	public ElapsedTime() { }
	public ElapsedTime(uint seconds_iovar)
	{
		this.seconds = seconds_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(buf, offset, Seconds);
		return offset;
	}
	/// <summary>
	/// FromBytesAt ignores the end offset, so use Deserialize on an instance when the record sits
	/// inside a longer buffer.
	/// </summary>
	public static ElapsedTime FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static ElapsedTime FromBytesAt(byte[] buf, int offset)
	{
		ElapsedTime myElapsedTime = new ElapsedTime();
		myElapsedTime.Deserialize(buf, offset);
		return myElapsedTime;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buf, offset, out this.seconds);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 4; // seconds
		return total;
	}
	/// <summary>
	/// Seconds are shown in hex: 90 seconds prints as "0x0000005a".
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("seconds: ");
		buf.Append("0x"+Seconds.ToString("x8"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
