/*
 * Holds one EnumCodec.CalStage value and moves it between an object and a byte array through
 * EnumCodec's read, write and size helpers. ToBytes and FromBytesAt wrap Serialize and Deserialize
 * at offset 0 or a given offset, and the returned end offset lets callers chain records.
 */
using System.Linq;
using System.Text;

public class CalStageInfo : IGroupCodec
{
	EnumCodec.CalStage stage; public EnumCodec.CalStage CalStage { get { return stage; } set { stage = value; } }
	public CalStageInfo() { }
	public CalStageInfo(EnumCodec.CalStage stage_iovar)
	{
		this.stage = stage_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = EnumCodec.WriteCalStage(buf, offset, CalStage);
		return offset;
	}
	public static CalStageInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static CalStageInfo FromBytesAt(byte[] buf, int offset)
	{
		CalStageInfo myCalStageInfo = new CalStageInfo();
		myCalStageInfo.Deserialize(buf, offset);
		return myCalStageInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = EnumCodec.ReadCalStage(buf, offset, out this.stage);
		return offset;
	}
	/// <summary>
	/// The size comes from EnumCodec.GetCalStageSize for the current stage, so ToBytes sizes its
	/// buffer from whatever value is set when it is called.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += EnumCodec.GetCalStageSize(CalStage);
		return total;
	}
	/// <summary>
	/// Prints the enum member's name rather than its number, followed by a newline.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("stage: ");
		buf.Append(""+CalStage.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
