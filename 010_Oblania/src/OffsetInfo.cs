/*
 * Wraps a LedSites value and hands all encoding, decoding and sizing to its WriteTo, ReadFrom and
 * GetSerializedSize. The record's bytes are exactly the LedSites bytes, with nothing added before
 * or after.
 */
using System.Linq;
using System.Text;

public class OffsetInfo : IGroupCodec
{
	LedSites offsets; public LedSites Offset { get { return offsets; } set { offsets = value; } }
	/// <summary>
	/// A fresh LedSites is needed because Deserialize reads into the existing object rather than
	/// creating one.
	/// </summary>
	public OffsetInfo()
	{
		offsets = new LedSites();
	}
	public OffsetInfo(LedSites offsets_iovar)
	{
		this.offsets = offsets_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = Offset.WriteTo(buf, offset);
		return offset;
	}
	public static OffsetInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static OffsetInfo FromBytesAt(byte[] buf, int offset)
	{
		OffsetInfo myOffsetInfo = new OffsetInfo();
		myOffsetInfo.Deserialize(buf, offset);
		return myOffsetInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = Offset.ReadFrom(buf, offset);
		return offset;
	}
	/// <summary>
	/// The length depends on the current LedSites contents, so set Offset before calling this or
	/// ToBytes.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += Offset.GetSerializedSize();
		return total;
	}
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("offset: ");
		buf.Append(""+Offset.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
