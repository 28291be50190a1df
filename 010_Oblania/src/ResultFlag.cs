/*
 * Packs one byte, Success, into a one-byte record and unpacks it again. Serialize writes it
 * through PrimitiveCodec at the given offset and returns the following offset, Deserialize mirrors
 * that, and the static FromBytes helpers create an instance and fill it.
 */
using System.Linq;
using System.Text;

public class ResultFlag : IGroupCodec
{
	/// <summary>
	/// Any byte value is accepted and kept as is, and nothing here limits it to 0 or 1.
	/// </summary>
	byte success; public byte Success { get { return success; } set { success = value; } }
	public ResultFlag() { }
	public ResultFlag(byte success_iovar)
	{
		this.success = success_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, Success);
		return offset;
	}
	public static ResultFlag FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static ResultFlag FromBytesAt(byte[] buf, int offset)
	{
		ResultFlag myResultFlag = new ResultFlag();
		myResultFlag.Deserialize(buf, offset);
		return myResultFlag;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.success);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 1; // success
		return total;
	}
	/// <summary>
	/// A success byte of 1 prints as "{success: 0x01}" followed by a newline.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("success: ");
		buf.Append("0x"+Success.ToString("x2"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
