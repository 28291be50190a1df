/*
 * Wraps a single byte, BurnedIn, as a one-byte record that can be written to or read from a byte
 * array at any offset. ToBytes sizes a fresh array with SerialLength and fills it through
 * Serialize, while FromBytesAt builds an empty instance and fills it through Deserialize.
 */
using System.Linq;
using System.Text;

public class BurnedInFlag : IGroupCodec
{
	byte burned_in; public byte BurnedIn { get { return burned_in; } set { burned_in = value; } }
	public BurnedInFlag() { }
	public BurnedInFlag(byte burned_in_iovar)
	{
		this.burned_in = burned_in_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	/// <summary>
	/// Writes BurnedIn at offset and returns the offset PrimitiveCodec hands back, so several
	/// records can be chained into one buffer.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, BurnedIn);
		return offset;
	}
	public static BurnedInFlag FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	/// <summary>
	/// Drops the end offset that Deserialize returns; to keep reading after this record, call
	/// Deserialize on an instance instead.
	/// </summary>
	public static BurnedInFlag FromBytesAt(byte[] buf, int offset)
	{
		BurnedInFlag myBurnedInFlag = new BurnedInFlag();
		myBurnedInFlag.Deserialize(buf, offset);
		return myBurnedInFlag;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.burned_in);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 1; // burned_in
		return total;
	}
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("burned_in: ");
		buf.Append("0x"+BurnedIn.ToString("x2"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
