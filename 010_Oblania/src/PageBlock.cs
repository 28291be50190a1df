using System;
using System.Text;

/// <summary>
/// A length-prefixed block. One count byte comes first, followed by the data bytes, and at most 16
/// data bytes are ever encoded.
/// </summary>
public class PageBlock : IRecordSerializer {
	public const uint MaxDataLength = 16;
	private byte count;
	private byte[] data;
	/// <summary>Byte 1 of packet: The byte count.</summary>
	public byte Count {
	    get { return count; } 
	    set { count = value; } 
	}
		
	/// <summary>Bytes 2-n of packet: The byte data, max of 16.</summary>
	public byte[] Data {
	    get { return data; } 
	    set { data = value; } 
	}

	
	public PageBlock ()
	{ 
		data = new byte [16];	}
	/// <summary>
	/// The array is stored as given, not copied. Serialize later reads up to min(Count, 16)
	/// elements from it.
	/// </summary>
	public PageBlock (byte initialCount, byte [] initialData)
	{
		count = initialCount;
		data = initialData;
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
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count); 
		// The loop stops at whichever limit comes first, Count or 16. A Count of 20 still writes
		// the byte 20 but only 16 data bytes, and serialLength applies the same cap.
		for (int _cgen_i0 = 0; (_cgen_i0 < Count) && (_cgen_i0 < 16); _cgen_i0++) {
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data [_cgen_i0]); 
		}
		
		
		return _cgen_offset;
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array.
	/// </summary>
	public static PageBlock FromBytes (byte [] bytes) {
		return FromBytes(bytes, 0);
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array at a given offset.
	/// </summary>
	public static PageBlock FromBytes (byte [] bytes, int offset) 
	{
		PageBlock the_value = new PageBlock();
		the_value.deserialize(bytes, offset);
		return the_value;
	}
	
	/// <summary>
	/// Deserialize an instance of this object from a byte array.
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int deserialize (byte [] _cgen_src, int _cgen_offset) 
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);			
		
		// This loop fills the existing data array in place. The cap of 16 matches the array made
		// by the parameterless constructor that FromBytes uses.
		for (int _cgen_i0 = 0; (_cgen_i0 < Count) && (_cgen_i0 < 16); _cgen_i0++) {
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data [(int) _cgen_i0]); 
		} // End of for loop.
		
		
		return _cgen_offset;
	} // End of deserialize method.


	/// <summary>
	/// Get the total serialized length of this object.
	/// </summary>
	public int serialLength () {
		int serial_length = 0;
		serial_length++;
		
		// For example, Count 5 gives 1 + 5 = 6 bytes, and Count 200 gives 1 + 16 = 17 bytes.
		serial_length += (int)Math.Min((uint)Count, MaxDataLength);
			
		
		return serial_length;
	} // End of serialLength method.


	/// <summary>
	/// Output a string representation of this object.
	/// </summary>
	public override string ToString () 
	{
		string str = StringLookup.GetString(23614);
	
	    str += StringLookup.GetString(19636);
	    
	    str += StringLookup.GetString(23326) +  (Count.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(19623);
		
		string comma = StringLookup.GetString(23497);
		// The separator starts as one string and switches after the first element, so the first
		// data item gets a different prefix from the rest.
		for (int _cgen_i0 = 0; (_cgen_i0 < Count) && (_cgen_i0 < 16); _cgen_i0++) {
		    str += comma; 
		    str += StringLookup.GetString(23326) +  (Data [_cgen_i0].ToString(StringLookup.GetString(23495)));
		    comma = StringLookup.GetString(23589);
	    }
				
		str += StringLookup.GetString(23479);
		str += StringLookup.GetString(24020);

		return str;
	}
	
}
