using System;

///<summary>
///A faceplate button configuration with setting flags and up to 20 button ranges.
///</summary>
public class ButtonBlock : IEntrySerializer
{
	#region // Constants
	///<summary>
	///The maximum number of buttons.
	///</summary>
	public const UInt32 MaxButtons = 20;
	#endregion

	#region // Fields and Properties
	private EnumCodec.TX2FaceplateButtonConfiguration configuration;
	private UInt16 settingFlags;
	private UInt16 buttonCount;
	private RangeEntry[] buttons;

	/// <summary>
	/// The faceplate button configuration.
	/// </summary>
	public EnumCodec.TX2FaceplateButtonConfiguration Configuration
	{
		get { return this.configuration; }
		set { this.configuration = value; }
	}
	/// <summary>
	/// The setting flags.
	/// </summary>
	public UInt16 SettingFlags
	{
		get { return this.settingFlags; }
		set { this.settingFlags = value; }
	}
	/// <summary>
	/// The number of buttons.
	/// </summary>
	public UInt16 ButtonCount
	{
		get { return this.buttonCount; }
		set { this.buttonCount = value; }
	}
	/// <summary>
	/// The buttons.
	/// </summary>
	public RangeEntry[] Buttons
	{
		get { return this.buttons; }
		set { this.buttons = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a ButtonBlock.
	///</summary>
	public ButtonBlock()
	{
		this.buttons = new RangeEntry[MaxButtons];
		for (Int32 Index = 0; Index < this.Buttons.Length; Index++)
		{
			this.Buttons[Index] = new RangeEntry();
		}
	}

	///<summary>
	///Creates a ButtonBlock with the given data.
	///</summary>
	public ButtonBlock(
		EnumCodec.TX2FaceplateButtonConfiguration Configuration, UInt16 SettingFlags,
		UInt16 ButtonCount, RangeEntry[] Buttons)
	{
		// Buttons is stored as given; it must have at least min(ButtonCount, 20) entries.
		this.configuration = Configuration;
		this.settingFlags = SettingFlags;
		this.buttonCount = ButtonCount;
		this.buttons = Buttons;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this block into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this block into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		// The width of the configuration field comes from EnumCodec, and EntryLength asks
		// EnumCodec for that same size, so both must stay in step.
		Offset = EnumCodec.WriteX2FaceplateButtonConfiguration(Buffer, Offset, this.Configuration);
		Offset = BigEndianCodec.WriteUInt16(Buffer, Offset, this.SettingFlags);
		Offset = BigEndianCodec.WriteUInt16(Buffer, Offset, this.ButtonCount);
		// Only min(ButtonCount, 20) ranges are written, while ButtonCount goes out unclamped.
		for (Int32 Index = 0; Index < this.ButtonCount && Index < MaxButtons; Index++)
		{
			Offset = this.Buttons[Index].WriteTo(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///Reads a block from the start of the buffer.
	///</summary>
	public static ButtonBlock FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads a block from the buffer at the offset.
	///</summary>
	public static ButtonBlock FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		ButtonBlock Block = new ButtonBlock();
		Block.ReadEntry(Buffer, Offset);
		return Block;
	}

	///<summary>
	///Reads this block from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		Offset = EnumCodec.ReadX2FaceplateButtonConfiguration(Buffer, Offset, out this.configuration);
		Offset = BigEndianCodec.ReadUInt16(Buffer, Offset, out this.settingFlags);
		Offset = BigEndianCodec.ReadUInt16(Buffer, Offset, out this.buttonCount);
		// At most 20 ranges are read, into the 20 entries that the default constructor
		// preallocates.
		for (Int32 Index = 0; Index < this.ButtonCount && Index < MaxButtons; Index++)
		{
			Offset = this.Buttons[Index].ReadFrom(Buffer, Offset);
		}
		return Offset;
	}

	///<summary>
	///The number of bytes this block takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		Int32 Length = 0;
		// Example: with a configuration size of c bytes and 3 buttons, the length is c + 2 + 2 + 3
		// × 8 = c + 28.
		Length += EnumCodec.X2FaceplateButtonConfigurationSize(this.Configuration);
		Length += 2;
		Length += 2;
		for (Int32 Index = 0; Index < this.ButtonCount && Index < MaxButtons; Index++)
		{
			Length += this.Buttons[Index].GetByteCount();
		}
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96780);
		Text += this.Configuration.ToString();
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(97022);
		Text += StringLookup.GetString(23326) + this.SettingFlags.ToString(StringLookup.GetString(23325));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96852);
		Text += StringLookup.GetString(23326) + this.ButtonCount.ToString(StringLookup.GetString(23325));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(96997);
		String Separator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < this.ButtonCount && Index < MaxButtons; Index++)
		{
			Text += Separator;
			Text += this.Buttons[Index].ToString();
			Separator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
