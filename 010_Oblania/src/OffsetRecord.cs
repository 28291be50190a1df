/*
 * Has the same layout as OffsetInfo: one LedSites value whose WriteTo, ReadFrom and
 * GetSerializedSize define every byte. It also implements IRecordSerializer, so generic record
 * code can drive it through the lower-case methods at the end, while typed code uses Serialize,
 * Deserialize and the static FromBytes helpers.
 */
using System.Linq;
using System.Text;

public class OffsetRecord : IGroupCodec, IRecordSerializer
{
	LedSites offsets; public LedSites Offset { get { return offsets; } set { offsets = value; } }
	public OffsetRecord()
	{
		offsets = new LedSites();
	}
	/// <summary>
	/// Stores the given LedSites by reference, so reading into this record later overwrites that
	/// same object, and a null makes every encoding method throw.
	/// </summary>
	public OffsetRecord(LedSites offsets_iovar)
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
	/// <summary>
	/// Builds a new record with its own LedSites and reads into it from offset 0, and the end
	/// offset is dropped.
	/// </summary>
	public static OffsetRecord FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static OffsetRecord FromBytesAt(byte[] buf, int offset)
	{
		OffsetRecord myOffsetRecord = new OffsetRecord();
		myOffsetRecord.Deserialize(buf, offset);
		return myOffsetRecord;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = Offset.ReadFrom(buf, offset);
		return offset;
	}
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

    // IRecordSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int serialize(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int serialLength() { return SerialLength(); }
    public int deserialize(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
