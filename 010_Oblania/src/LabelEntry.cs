using System;

///<summary>
///A code followed by up to 32 data bytes.
///</summary>
public class LabelEntry
{
	#region // Constants
	///<summary>
	///The maximum number of data bytes.
	///</summary>
	public const UInt32 MaxDataLength = 32;
	#endregion

	#region // Fields and Properties
	private UInt16 code;
	private Byte dataLength;
	private Byte[] data;

	/// <summary>
	/// The code.
	/// </summary>
	public UInt16 Code
	{
		get { return this.code; }
		set { this.code = value; }
	}
	/// <summary>
	/// The number of data bytes in use.
	/// </summary>
	public Byte DataLength
	{
		get { return this.dataLength; }
		set { this.dataLength = value; }
	}
	/// <summary>
	/// The data bytes.
	/// </summary>
	public Byte[] Data
	{
		get { return this.data; }
		set { this.data = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a LabelEntry.
	///</summary>
	public LabelEntry()
	{
		this.data = new Byte[MaxDataLength];
	}

	///<summary>
	///Creates a LabelEntry with the given data.
	///</summary>
	public LabelEntry(
		UInt16 Code, Byte DataLength, Byte[] Data)
	{
		// Data is stored as given; it must hold at least min(DataLength, 32) bytes.
		this.code = Code;
		this.dataLength = DataLength;
		this.data = Data;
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
		Offset = BigEndianCodec.WriteUInt16(Buffer, Offset, this.Code);
		Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.DataLength);
		// Only min(DataLength, 32) bytes are written, but the length byte itself is written
		// unclamped, so DataLength 40 writes 40 and then only 32 bytes.
		for (Int32 Index = 0; Index < this.DataLength && Index < MaxDataLength; Index++)
		{
			Offset = BigEndianCodec.WriteByte(Buffer, Offset, this.Data[Index]);
		}
		return Offset;
	}

	///<summary>
	///Reads an entry from the start of the buffer.
	///</summary>
	public static LabelEntry FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads an entry from the buffer at the offset.
	///</summary>
	public static LabelEntry FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		LabelEntry Entry = new LabelEntry();
		Entry.ReadFrom(Buffer, Offset);
		return Entry;
	}

	///<summary>
	///Reads this entry from the buffer at the offset and returns the offset after it.
	///</summary>
	public Int32 ReadFrom(Byte[] Buffer, Int32 Offset)
	{
		Offset = BigEndianCodec.ReadUInt16(Buffer, Offset, out this.code);
		Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.dataLength);
		// Reading also stops at 32 bytes, so a stored length above 32 leaves the remaining bytes
		// unread in the buffer.
		for (Int32 Index = 0; Index < this.DataLength && Index < MaxDataLength; Index++)
		{
			Offset = BigEndianCodec.ReadByte(Buffer, Offset, out this.data[Index]);
		}
		return Offset;
	}

	///<summary>
	///The number of bytes this entry takes when serialized.
	///</summary>
	public Int32 GetByteCount()
	{
		Int32 Length = 0;
		Length += 2;
		Length += 1;
		// Example: a length of 5 gives 2 + 1 + 5 = 8 bytes; a length of 40 gives 2 + 1 + 32 = 35.
		Length += (Int32)Math.Min(this.DataLength, MaxDataLength);
		return Length;
	}
	#endregion

	public override String ToString()
	{
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(96810);
		Text += StringLookup.GetString(23326) + this.Code.ToString(StringLookup.GetString(23325));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(22143);
		Text += StringLookup.GetString(23326) + this.DataLength.ToString(StringLookup.GetString(23495));
		Text += StringLookup.GetString(23589);
		Text += StringLookup.GetString(31258);
		String Separator = StringLookup.GetString(23497);
		for (Int32 Index = 0; Index < this.DataLength && Index < MaxDataLength; Index++)
		{
			Text += Separator;
			Text += StringLookup.GetString(23326) + this.Data[Index].ToString(StringLookup.GetString(23495));
			Separator = StringLookup.GetString(23589);
		}
		Text += StringLookup.GetString(23479);
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
