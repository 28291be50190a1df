using System;

///<summary>
///A profile made of an identifier, a fixed set of key bytes and a list of slots.
///</summary>
public class DeviceProfile : IEntrySerializer
{
	#region // Constants
	///<summary>
	///The number of key bytes.
	///</summary>
	public const UInt32 ProfileKeyLength = 10;
	///<summary>
	///The maximum number of slots.
	///</summary>
	public const UInt32 MaxSlotCount = 12;
	#endregion

	#region // Fields and Properties
	private UInt32 identifier;
	private Byte[] keyBytes;
	private UInt16 slotCount;
	private ShortBlock2[] slots;

	/// <summary>
	/// The identifier.
	/// </summary>
	public UInt32 Identifier
	{
		get { return this.identifier; }
		set { this.identifier = value; }
	}
	/// <summary>
	/// The key bytes.
	/// </summary>
	public Byte[] KeyBytes
	{
		get { return this.keyBytes; }
		set { this.keyBytes = value; }
	}
	/// <summary>
	/// The number of slots.
	/// </summary>
	public UInt16 SlotCount
	{
		get { return this.slotCount; }
		set { this.slotCount = value; }
	}
	/// <summary>
	/// The slots.
	/// </summary>
	public ShortBlock2[] Slots
	{
		get { return this.slots; }
		set { this.slots = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a DeviceProfile.
	///</summary>
	public DeviceProfile()
	{
		this.keyBytes = new Byte[ProfileKeyLength];
		this.slots = new ShortBlock2[MaxSlotCount];
		for (Int32 Index = 0; Index < this.Slots.Length; Index++)
		{
			this.Slots[Index] = new ShortBlock2();
		}
	}

	///<summary>
	///Creates a DeviceProfile with the given data.
	///</summary>
	public DeviceProfile(
		UInt32 Identifier, Byte[] KeyBytes,
		UInt16 SlotCount, ShortBlock2[] Slots)
	{
		// The arrays are stored as given, without a copy or a length check; Slots must have at
		// least min(SlotCount, 12) entries or the write and read loops run past it.
		this.identifier = Identifier;
		this.keyBytes = KeyBytes;
		this.slotCount = SlotCount;
		this.slots = Slots;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this profile into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this profile into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.WriteUInt32(Buffer, Offset, this.Identifier);
		// Exactly ten key bytes are always written, so KeyBytes must hold at least
		// ProfileKeyLength entries.
		for (Int32 Index = 0; Index < ProfileKeyLength; Index++)
		{
			Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.KeyBytes[Index]);
		}
		Offset = BigEndianCodec.WriteUInt16(Buffer, Offset, this.SlotCount);
		// Only min(SlotCount, 12) slots are written, but SlotCount itself is written unclamped, so
		// a count of 15 writes 15 in the header followed by just 12 slots.
		for (Int32 Index = 0; Index < this.SlotCount && Index < MaxSlotCount; Index++)
		{
			Offset = this.Slots[Index].WriteTo(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///Reads a profile from the start of the buffer.
	///</summary>
	public static DeviceProfile FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads a profile from the buffer at the offset.
	///</summary>
	public static DeviceProfile FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		// Reading fills a default instance, whose preallocated key array and 12 slots are what
		// ReadEntry writes into.
		DeviceProfile Profile = new DeviceProfile();
		Profile.ReadEntry(Buffer, Offset);
		return Profile;
	}

	///<summary>
	///Reads this profile from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.ReadUInt32(Buffer, Offset, out this.identifier);
		for (Int32 Index = 0; Index < ProfileKeyLength; Index++)
		{
			Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.keyBytes[Index]);
		}
		Offset = BigEndianCodec.ReadUInt16(Buffer, Offset, out this.slotCount);
		// The read stops at 12 slots whatever SlotCount says, so a stored count above 12 leaves
		// any extra slot bytes unread and the returned offset points into them.
		for (Int32 Index = 0; Index < this.SlotCount && Index < MaxSlotCount; Index++)
		{
			Offset = this.Slots[Index].ReadFromAt(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///The number of bytes this profile takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		// Fixed part: 4 identifier bytes, 10 key bytes and 2 count bytes, 16 in all. Each slot
		// then adds its own size, with the same 12-slot cap that WriteEntry uses.
		Int32 Length = 0;
		// Fixed size of 8 bytes: two big-endian 32-bit values, start first and then end.
		Length += 4;
		Length += 10;
		Length += 2;
		for (Int32 Index = 0; Index < this.SlotCount && Index < MaxSlotCount; Index++)
		{
			Length += this.Slots[Index].SerializedSize();
		}
		return Length;
	}
	#endregion

	/// <summary>
	/// The dump text comes from StringLookup by number, so the labels and format strings live
	/// outside this file; a change to a looked-up string changes every record that uses it.
	/// </summary>
	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96866);
		Text += StringLookup.GetString(23326) + this.Identifier.ToString(StringLookup.GetString(23549));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(83132);
		String Separator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < ProfileKeyLength; Index++)
		{
			Text += Separator;
			Text += StringLookup.GetString(23326) + this.KeyBytes[Index].ToString(StringLookup.GetString(23495));
			Separator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96852);
		Text += StringLookup.GetString(23326) + this.SlotCount.ToString(StringLookup.GetString(23325));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96857);
		String SlotSeparator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < this.SlotCount && Index < MaxSlotCount; Index++)
		{
			Text += SlotSeparator;
			Text += this.Slots[Index].ToString();
			SlotSeparator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
