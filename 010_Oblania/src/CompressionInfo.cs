/*
 * Carries one 32-bit unsigned ratio as a fixed four-byte record. Serialize and Deserialize write
 * and read it through PrimitiveCodec at a caller-chosen offset and return the offset after it, and
 * ToBytes and FromBytes are the offset-zero shortcuts.
 */
using System.Linq;
using System.Text;

public class CompressionInfo : IGroupCodec
{
	uint compressionRatio; public uint CompressionRatio { get { return compressionRatio; } set { compressionRatio = value; } }
	public CompressionInfo() { }
	public CompressionInfo(uint compressionRatio_iovar)
	{
		this.compressionRatio = compressionRatio_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(buf, offset, CompressionRatio);
		return offset;
	}
	public static CompressionInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static CompressionInfo FromBytesAt(byte[] buf, int offset)
	{
		CompressionInfo myCompressionInfo = new CompressionInfo();
		myCompressionInfo.Deserialize(buf, offset);
		return myCompressionInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt32(buf, offset, out this.compressionRatio);
		return offset;
	}
	/// <summary>
	/// Fixed at four bytes whatever the value, so the buffer ToBytes allocates never depends on
	/// state.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += 4; // compressionRatio
		return total;
	}
	/// <summary>
	/// Hex, not decimal: a ratio of 10 prints as "{compressionRatio: 0x0000000a}" plus a newline.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("compressionRatio: ");
		buf.Append("0x"+CompressionRatio.ToString("x8"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
