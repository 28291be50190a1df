using System;

///<summary>
///A pair of start and end values.
///</summary>
public class RangeEntry
{
	#region // Fields and Properties
	private UInt32 start;
	private UInt32 end;

	/// <summary>
	/// The start value.
	/// </summary>
	public UInt32 Start
	{
		get { return this.start; }
		set { this.start = value; }
	}
	/// <summary>
	/// The end value.
	/// </summary>
	public UInt32 End
	{
		get { return this.end; }
		set { this.end = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a RangeEntry.
	///</summary>
	public RangeEntry() {}

	///<summary>
	///Creates a RangeEntry with the given data.
	///</summary>
	public RangeEntry(
		UInt32 Start, UInt32 End)
	{
		// The order start then end matches the byte order in WriteTo and ReadFrom.
		this.start = Start;
		this.end = End;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this entry into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.GetByteCount()];
		this.WriteTo(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this entry into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteTo(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.WriteUInt32(Buffer, Offset, this.Start);
		Offset = BigEndianCodec.WriteUInt32(Buffer, Offset, this.End);
		return Offset;
	}

	///<summary>
	///Reads an entry from the start of the buffer.
	///</summary>
	public static RangeEntry FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads an entry from the buffer at the offset.
	///</summary>
	public static RangeEntry FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		RangeEntry Entry = new RangeEntry();
		Entry.ReadFrom(Buffer, Offset);
		return Entry;
	}

	///<summary>
	///Reads this entry from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadFrom(Byte[] Buffer, Int32 Offset)
	{
		// This needs 8 bytes from the offset; the entry holds no length prefix, so the caller must
		// know the offset.
		Offset = BigEndianCodec.ReadUInt32(Buffer, Offset, out this.start);
		Offset = BigEndianCodec.ReadUInt32(Buffer, Offset, out this.end);
		return Offset;
	}

	///<summary>
	///The number of bytes this entry takes when serialized.
	///</summary>
	public Int32 GetByteCount()
	{
		Int32 Length = 0;
		Length += 4;
		Length += 4;
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96843);
		Text += StringLookup.GetString(23326) + this.Start.ToString(StringLookup.GetString(23549));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96804);
		Text += StringLookup.GetString(23326) + this.End.ToString(StringLookup.GetString(23549));
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
