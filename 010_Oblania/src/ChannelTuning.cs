using System;
using System.Text;

/// <summary>
/// A fixed eight-byte record: two 16-bit values followed by four single bytes, in declaration
/// order.
/// </summary>
public class ChannelTuning : IRecordSerializer {
	private ushort firstValue;
	private ushort secondValue;
	private byte thirdValue;
	private byte fourthValue;
	private byte fifthValue;
	private byte sixthValue;
	/// <summary>Byte 1-2 of packet: Target PWM</summary>
	public ushort FirstValue {
	    get { return firstValue; } 
	    set { firstValue = value; } 
	}
		
	/// <summary>Byte 3-4 of packet: Measured PWM</summary>
	public ushort SecondValue {
	    get { return secondValue; } 
	    set { secondValue = value; } 
	}
		
	/// <summary>Byte 5 of packet: Requested current setting.</summary>
	public byte ThirdValue {
	    get { return thirdValue; } 
	    set { thirdValue = value; } 
	}
		
	/// <summary>Byte 6 of packet: Measured current setting.</summary>
	public byte FourthValue {
	    get { return fourthValue; } 
	    set { fourthValue = value; } 
	}
		
	/// <summary>Byte 7 of packet: Gate state</summary>
	public byte FifthValue {
	    get { return fifthValue; } 
	    set { fifthValue = value; } 
	}
		
	/// <summary>Byte 8 of packet: Channel ID.</summary>
	public byte SixthValue {
	    get { return sixthValue; } 
	    set { sixthValue = value; } 
	}

	
	public ChannelTuning ()
	{ }
	/// <summary>
	/// Arguments map one-to-one, in the same order, onto the wire fields that serialize writes.
	/// </summary>
	public ChannelTuning (ushort first, ushort second, byte third, byte fourth, byte fifth, byte sixth)
	{
		firstValue = first;
		secondValue = second;
		thirdValue = third;
		fourthValue = fourth;
		fifthValue = fifth;
		sixthValue = sixth;
	}
	
	/// <summary>
	/// Serialize the current object into a sparse byte array and then return the array.
	/// </summary>
	public byte [] ToBytes () {
		byte [] data_value = new byte [serialLength()];
		serialize(data_value, 0);
		return data_value;
	}

	/// <summary>
	/// Serialize the instance of this object into a byte array.
	///
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int serialize (byte [] _cgen_dest, int _cgen_offset) {
		// The order of these writes defines the wire layout. Deserialize and serialLength must
		// list the same fields in the same order. For example, FirstValue 0x1234 becomes bytes 12
		// 34 at offset and offset+1.
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FirstValue); 
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SecondValue); 
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ThirdValue); 
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FourthValue); 
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FifthValue); 
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, SixthValue); 
		
		return _cgen_offset;
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array.
	/// </summary>
	public static ChannelTuning FromBytes (byte [] bytes) {
		return FromBytes(bytes, 0);
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array at a given offset.
	/// </summary>
	public static ChannelTuning FromBytes (byte [] bytes, int offset) 
	{
		ChannelTuning the_value = new ChannelTuning();
		the_value.deserialize(bytes, offset);
		return the_value;
	}
	
	/// <summary>
	/// Deserialize an instance of this object from a byte array.
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int deserialize (byte [] _cgen_src, int _cgen_offset) 
	{
		// This must mirror serialize exactly. Swapping two reads would silently put bytes into the
		// wrong fields, because every field has a fixed width and nothing is checked.
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out firstValue);			
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out secondValue);			
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out thirdValue);			
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out fourthValue);			
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out fifthValue);			
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out sixthValue);			
		
		return _cgen_offset;
	} // End of deserialize method.


	/// <summary>
	/// Get the total serialized length of this object.
	/// </summary>
	public int serialLength () {
		// The total is 2 + 2 + 1 + 1 + 1 + 1 = 8, always, independent of the field values.
		int serial_length = 0;
		serial_length += 2;
		serial_length += 2;
		serial_length++;
		serial_length++;
		serial_length++;
		serial_length++;
			
		
		return serial_length;
	} // End of serialLength method.


	/// <summary>
	/// Output a string representation of this object.
	/// </summary>
	public override string ToString () 
	{
		string str = StringLookup.GetString(23614);
	
	    str += StringLookup.GetString(23481);
	    
	    // The two 16-bit values share one format string and the four bytes share another, so each
	    // kind is printed at its own width.
	    str += StringLookup.GetString(23326) +  (FirstValue.ToString(StringLookup.GetString(23325)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(20607);
	    
	    str += StringLookup.GetString(23326) +  (SecondValue.ToString(StringLookup.GetString(23325)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(19600);
	    
	    str += StringLookup.GetString(23326) +  (ThirdValue.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(19585);
	    
	    str += StringLookup.GetString(23326) +  (FourthValue.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(22143);
	    
	    str += StringLookup.GetString(23326) +  (FifthValue.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(19827);
	    
	    str += StringLookup.GetString(23326) +  (SixthValue.ToString(StringLookup.GetString(23495)));
		str += StringLookup.GetString(24020);

		return str;
	}
	
}
