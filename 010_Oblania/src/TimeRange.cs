/*
 * Serializes a time range as a 4-byte start, a 4-byte end and a descriptor that writes, reads and
 * sizes itself as a column. Write, Read and GetSize follow the same field order, so the record
 * length is 8 plus the descriptor's column length.
 */
using System.Text;

public class TimeRange
{
	private uint start;
	private uint end;
	private InterfaceDescriptor data;

	#region Properties
	public uint Start
	{
		get { return start; }
		set { this.start = value; }
	}

	public uint End
	{
		get { return end; }
		set { this.end = value; }
	}

	public InterfaceDescriptor Data
	{
		get { return data; }
		set { this.data = value; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Creates the descriptor so that Read, which Parse uses, can fill it in place.
	/// </summary>
	public TimeRange() {
		data = new InterfaceDescriptor();
	}

	public TimeRange(uint start, uint end, InterfaceDescriptor data) {
		this.start = start;
		this.end = end;
		this.data = data;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.GetSize()];
		this.Write(bytes, 0);
		return bytes;
	}

	/// <summary>
	/// Writes Start and End exactly as given and returns the offset past the descriptor. A null
	/// Data, which the three-argument constructor allows, throws when WriteColumn is called.
	/// </summary>
	public int Write(byte[] dst, int offset) {
		offset = BigEndianCodec.WriteUInt32(dst, offset, this.Start); //uint32
		offset = BigEndianCodec.WriteUInt32(dst, offset, this.End); //uint32
		offset = Data.WriteColumn(dst, offset);

		return offset;
	}

	public static TimeRange Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static TimeRange Parse(byte[] src, int offset) {
		var range = new TimeRange();
		range.Read(src, offset);
		return range;
	}

	public int Read(byte[] src, int offset) {
		offset = BigEndianCodec.ReadUInt32(src, offset, out this.start); //uint32
		offset = BigEndianCodec.ReadUInt32(src, offset, out this.end); //uint32
		offset = Data.ReadColumn(src, offset);

		return offset;
	}

	/// <summary>
	/// For example, a descriptor with a column length of 6 gives 4 + 4 + 6 = 14 bytes.
	/// </summary>
	public int GetSize() {
		int size = 0;
		size += 4; //uint32
		size += 4; //uint32
		size += Data.ColumnLength();

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(17593);
		output = output + StringLookup.GetString(23326) + this.Start.ToString(StringLookup.GetString(23549));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95494);
		output = output + StringLookup.GetString(23326) + this.End.ToString(StringLookup.GetString(23549));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(23481);
		output += this.Data.ToString();
		output += StringLookup.GetString(24020);
		return output;
	}
}
