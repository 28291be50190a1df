using System;

///<summary>
///A faceplate layout: 20 slot bytes, a lead byte, 4 offsets and four level bytes.
///</summary>
public class FaceplateLayout : IEntrySerializer
{
	#region // Constants
	///<summary>
	///The number of slot bytes.
	///</summary>
	public const UInt32 SlotBytesLength = 20;
	///<summary>
	///The number of offsets.
	///</summary>
	public const UInt32 OffsetCount = 4;
	#endregion

	#region // Fields and Properties
	private Byte[] slotBytes;
	private Byte leadByte;
	private UInt16[] offsets;
	private Byte firstLevel;
	private Byte secondLevel;
	private Byte thirdLevel;
	private Byte fourthLevel;

	/// <summary>
	/// The slot bytes.
	/// </summary>
	public Byte[] SlotBytes
	{
		get { return this.slotBytes; }
		set { this.slotBytes = value; }
	}
	/// <summary>
	/// The lead byte.
	/// </summary>
	public Byte LeadByte
	{
		get { return this.leadByte; }
		set { this.leadByte = value; }
	}
	/// <summary>
	/// The offsets.
	/// </summary>
	public UInt16[] Offsets
	{
		get { return this.offsets; }
		set { this.offsets = value; }
	}
	/// <summary>
	/// The first level.
	/// </summary>
	public Byte FirstLevel
	{
		get { return this.firstLevel; }
		set { this.firstLevel = value; }
	}
	/// <summary>
	/// The second level.
	/// </summary>
	public Byte SecondLevel
	{
		get { return this.secondLevel; }
		set { this.secondLevel = value; }
	}
	/// <summary>
	/// The third level.
	/// </summary>
	public Byte ThirdLevel
	{
		get { return this.thirdLevel; }
		set { this.thirdLevel = value; }
	}
	/// <summary>
	/// The fourth level.
	/// </summary>
	public Byte FourthLevel
	{
		get { return this.fourthLevel; }
		set { this.fourthLevel = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a FaceplateLayout.
	///</summary>
	public FaceplateLayout()
	{
		// The preallocated arrays are what ReadEntry fills when it reads into a default instance.
		this.slotBytes = new Byte[SlotBytesLength];
		this.offsets = new UInt16[OffsetCount];
	}

	///<summary>
	///Creates a FaceplateLayout with the given data.
	///</summary>
	public FaceplateLayout(
		Byte[] SlotBytes, Byte LeadByte, UInt16[] Offsets,
		Byte FirstLevel, Byte SecondLevel, Byte ThirdLevel, Byte FourthLevel)
	{
		// The arrays are stored as given; shorter arrays make the fixed-count loops run past their
		// ends.
		this.slotBytes = SlotBytes;
		this.leadByte = LeadByte;
		this.offsets = Offsets;
		this.firstLevel = FirstLevel;
		this.secondLevel = SecondLevel;
		this.thirdLevel = ThirdLevel;
		this.fourthLevel = FourthLevel;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this layout into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this layout into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		// Every field has a fixed count, so the record is always the same size. The arrays must
		// hold at least 20 slot bytes and 4 offsets.
		for (Int32 Index = 0; Index < SlotBytesLength; Index++)
		{
			Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.SlotBytes[Index]);
		}
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.LeadByte);
		// Each offset is a big-endian 16-bit value, written after the slot bytes and the lead
		// byte.
		for (Int32 Index = 0; Index < OffsetCount; Index++)
		{
			Offset = BigEndianCodec.WriteUInt16(Buffer, Offset, this.Offsets[Index]);
		}
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.FirstLevel);
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.SecondLevel);
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.ThirdLevel);
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.FourthLevel);
		return Offset;
	}

	///<summary>
	///Reads a layout from the start of the buffer.
	///</summary>
	public static FaceplateLayout FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads a layout from the buffer at the offset.
	///</summary>
	public static FaceplateLayout FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		FaceplateLayout Layout = new FaceplateLayout();
		Layout.ReadEntry(Buffer, Offset);
		return Layout;
	}

	///<summary>
	///Reads this layout from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		// The field order here must match WriteEntry exactly, because nothing in the bytes marks
		// where one field ends.
		for (Int32 Index = 0; Index < SlotBytesLength; Index++)
		{
			Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.slotBytes[Index]);
		}
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.leadByte);
		for (Int32 Index = 0; Index < OffsetCount; Index++)
		{
			Offset = BigEndianCodec.ReadUInt16(Buffer, Offset, out this.offsets[Index]);
		}
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.firstLevel);
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.secondLevel);
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.thirdLevel);
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.fourthLevel);
		return Offset;
	}

	///<summary>
	///The number of bytes this layout takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		// 20 slot bytes + 1 lead byte + 4 offsets × 2 bytes + 4 level bytes = 33 bytes.
		Int32 Length = 0;
		Length += 20;
		Length += 1;
		// These 8 bytes are OffsetCount times 2. If OffsetCount changes, this must change with it.
		Length += 8;
		Length += 1;
		Length += 1;
		Length += 1;
		Length += 1;
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(31258);
		String Separator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < SlotBytesLength; Index++)
		{
			Text += Separator;
			Text += StringLookup.GetString(23326) + this.SlotBytes[Index].ToString(StringLookup.GetString(23495));
			Separator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96966);
		Text += StringLookup.GetString(23326) + this.LeadByte.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96970);
		String OffsetSeparator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < OffsetCount; Index++)
		{
			Text += OffsetSeparator;
			Text += StringLookup.GetString(23326) + this.Offsets[Index].ToString(StringLookup.GetString(23325));
			OffsetSeparator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96956);
		Text += StringLookup.GetString(23326) + this.FirstLevel.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96919);
		Text += StringLookup.GetString(23326) + this.SecondLevel.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96900);
		Text += StringLookup.GetString(23326) + this.ThirdLevel.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96904);
		Text += StringLookup.GetString(23326) + this.FourthLevel.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
