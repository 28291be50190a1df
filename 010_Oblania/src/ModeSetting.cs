using System;

///<summary>
///A single mode byte.
///</summary>
public class ModeSetting : IEntrySerializer
{
	#region // Fields and Properties
	private Byte mode;

	/// <summary>
	/// The mode.
	/// </summary>
	public Byte Mode
	{
		get { return this.mode; }
		set { this.mode = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a ModeSetting.
	///</summary>
	public ModeSetting() {}

	///<summary>
	///Creates a ModeSetting with the given data.
	///</summary>
	///<param name="Mode">The mode.</param>
	public ModeSetting(
		Byte Mode)
	{
		this.mode = Mode;
	}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this setting into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes this setting into the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		// The record is exactly one byte and has no count or length of its own.
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.Mode);
		return Offset;
	}

	///<summary>
	///Reads a setting from the start of the buffer.
	///</summary>
	public static ModeSetting FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads a setting from the buffer at the offset.
	///</summary>
	public static ModeSetting FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		ModeSetting Setting = new ModeSetting();
		Setting.ReadEntry(Buffer, Offset);
		return Setting;
	}

	///<summary>
	///Reads this setting from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		// Any byte value is accepted; the value is not checked here.
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.mode);
		return Offset;
	}

	///<summary>
	///The number of bytes this setting takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		Int32 Length = 0;
		// The size is always 1, which ToBytes uses to size its buffer.
		Length += 1;
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96978);
		Text += StringLookup.GetString(23326) + this.Mode.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
