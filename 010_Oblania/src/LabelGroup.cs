using System;

///<summary>
///A list of up to 5 label entries.
///</summary>
public class LabelGroup : IEntrySerializer
{
	#region // Constants
	///<summary>
	///The maximum number of entries.
	///</summary>
	public const UInt32 MaxEntries = 5;
	#endregion

	#region // Fields and Properties
	private Byte entryCount;
	private LabelEntry[] entries;

	/// <summary>
	/// The number of entries.
	/// </summary>
	public Byte EntryCount
	{
		get { return this.entryCount; }
		set { this.entryCount = value; }
	}
	/// <summary>
	/// The entries.
	/// </summary>
	public LabelEntry[] Entries
	{
		get { return this.entries; }
		set { this.entries = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a LabelGroup.
	///</summary>
	public LabelGroup()
	{
		this.entries = new LabelEntry[MaxEntries];
		for (Int32 Index = 0; Index < this.Entries.Length; Index++)
		{
			this.Entries[Index] = new LabelEntry();
		}
	}

	///<summary>
	///Creates a LabelGroup with the given data.
	///</summary>
	public LabelGroup(
		Byte EntryCount, LabelEntry[] Entries)
	{
		// Entries is stored as given; it must have at least min(EntryCount, 5) items.
		this.entryCount = EntryCount;
		this.entries = Entries;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this group into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this group into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.EntryCount);
		// Entries are written one after another with no size prefix, so each one's own length byte
		// sets where the next one begins.
		for (Int32 Index = 0; Index < this.EntryCount && Index < MaxEntries; Index++)
		{
			Offset = this.Entries[Index].WriteTo(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///Reads a group from the start of the buffer.
	///</summary>
	public static LabelGroup FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads a group from the buffer at the offset.
	///</summary>
	public static LabelGroup FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		LabelGroup Group = new LabelGroup();
		Group.ReadEntry(Buffer, Offset);
		return Group;
	}

	///<summary>
	///Reads this group from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.entryCount);
		// The count is read as a byte but only the first 5 entries are read; any further entries
		// in the buffer are left unread.
		for (Int32 Index = 0; Index < this.EntryCount && Index < MaxEntries; Index++)
		{
			Offset = this.Entries[Index].ReadFrom(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///The number of bytes this group takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		Int32 Length = 0;
		// One count byte plus each entry's size. Example: two entries holding 3 and 0 data bytes
		// give 1 + 6 + 3 = 10.
		Length += 1;
		for (Int32 Index = 0; Index < this.EntryCount && Index < MaxEntries; Index++)
		{
			Length += this.Entries[Index].GetByteCount();
		}
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96798);
		Text += StringLookup.GetString(23326) + this.EntryCount.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96857);
		String Separator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < this.EntryCount && Index < MaxEntries; Index++)
		{
			Text += Separator;
			Text += this.Entries[Index].ToString();
			Separator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
