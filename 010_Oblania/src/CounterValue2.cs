using System;

///<summary>
///A value that is not part of the serialized form.
///</summary>
public class CounterValue2 : IEntrySerializer
{
	#region // Fields and Properties
	private Int32 value;

	/// <summary>
	/// The value.
	/// </summary>
	public Int32 Value
	{
		get { return this.value; }
		set { this.value = value; }
	}
	#endregion

	#region // Constructors
	///<summary>
	///Creates a CounterValue2.
	///</summary>
	public CounterValue2() {}
	#endregion

	#region // Serialization
	///<summary>
	///Serializes this entry into a new byte array.
	///</summary>
	public Byte[] ToBytes()
	{
		Byte[] Buffer = new Byte[this.EntryLength()];
		this.WriteEntry(Buffer, 0);
		return Buffer;
	}

	///<summary>
	///Writes nothing and returns the offset unchanged.
	///</summary>
	public Int32 WriteEntry(Byte[] Buffer, Int32 Offset)
	{
		// Value is never serialized, so the encoded record is empty and the offset passes through
		// unchanged.
		return Offset;
	}

	///<summary>
	///Reads an entry from the start of the buffer.
	///</summary>
	public static CounterValue2 FromBytes(Byte[] Buffer)
	{
		return FromBytesAt(Buffer, 0);
	}

	///<summary>
	///Reads an entry from the buffer at the offset.
	///</summary>
	public static CounterValue2 FromBytesAt(Byte[] Buffer, Int32 Offset)
	{
		CounterValue2 Counter = new CounterValue2();
		Counter.ReadEntry(Buffer, Offset);
		return Counter;
	}

	///<summary>
	///Reads nothing and returns the offset unchanged.
	///</summary>
	public Int32 ReadEntry(Byte[] Buffer, Int32 Offset)
	{
		// Reading consumes no bytes, so an instance read from a buffer always has Value 0.
		return Offset;
	}

	///<summary>
	///The number of bytes this entry takes when serialized.
	///</summary>
	public Int32 EntryLength()
	{
		// Zero length, so ToBytes returns an empty array.
		Int32 Length = 0;
		return Length;
	}
	#endregion

	public override String ToString()
	{
		// The dump shows no field, because Value is not written into it.
		String Text = StringLookup.GetString(23614);
		Text += StringLookup.GetString(24020);
		return Text;
	}
}
