/*
 * Encodes one byte, Success, as a one-byte record, with the same wire form as ResultFlag.
 * Serialize and Deserialize move it through PrimitiveCodec at a given offset and return the next
 * offset, and ToBytes and FromBytesAt wrap them.
 */
using System.Linq;
using System.Text;

public class SuccessResponse : IGroupCodec
{
	byte success; public byte Success { get { return success; } set { success = value; } }
	/// <summary>
	/// A default instance holds Success = 0 until it is set or read.
	/// </summary>
	public SuccessResponse() { }
	public SuccessResponse(byte success_iovar)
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
	public static SuccessResponse FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static SuccessResponse FromBytesAt(byte[] buf, int offset)
	{
		SuccessResponse mySuccessResponse = new SuccessResponse();
		mySuccessResponse.Deserialize(buf, offset);
		return mySuccessResponse;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.success);
		return offset;
	}
	/// <summary>
	/// Always one byte, so ToBytes returns a one-element array.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += 1; // success
		return total;
	}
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
