/*
 * Holds one EnumCodec.OtpCheckStatus and relies on EnumCodec to read, write and measure its byte
 * form. ToBytes, FromBytes and FromBytesAt are thin wrappers over Serialize and Deserialize, which
 * take and return an offset so records can be packed back to back.
 */
using System.Linq;
using System.Text;

public class OtpCheckResult : IGroupCodec
{
	EnumCodec.OtpCheckStatus status; public EnumCodec.OtpCheckStatus OtpStatus { get { return status; } set { status = value; } }
	public OtpCheckResult() { }
	public OtpCheckResult(EnumCodec.OtpCheckStatus status_iovar)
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
		offset = EnumCodec.WriteOtpCheckStatus(buf, offset, OtpStatus);
		return offset;
	}
	public static OtpCheckResult FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static OtpCheckResult FromBytesAt(byte[] buf, int offset)
	{
		OtpCheckResult myOtpCheckResult = new OtpCheckResult();
		myOtpCheckResult.Deserialize(buf, offset);
		return myOtpCheckResult;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = EnumCodec.ReadOtpCheckStatus(buf, offset, out this.status);
		return offset;
	}
	/// <summary>
	/// Asks EnumCodec for the size of the current status, so the length is not hard-coded here.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += EnumCodec.GetOtpCheckStatusSize(OtpStatus);
		return total;
	}
	/// <summary>
	/// Shows the enum member name, ending with "}\n" like the other records in these files.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("status: ");
		buf.Append(""+OtpStatus.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
