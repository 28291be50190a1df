using System;
using System.Text;

/// <summary>
/// A payload holding one status value. Its encoded width is decided by EnumCodec rather than fixed
/// here.
/// </summary>
public class StatusPayload : IRecordSerializer {
	private EnumCodec.TPCALStatus status;
	/// <summary>Byte 1 of packet.</summary>
	public EnumCodec.TPCALStatus Status {
	    get { return status; } 
	    set { status = value; } 
	}

	
	public StatusPayload ()
	{ }
	public StatusPayload (EnumCodec.TPCALStatus initialStatus)
	{
		status = initialStatus;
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
		_cgen_offset = EnumCodec.WritePcalStatus(_cgen_dest, _cgen_offset, Status);
		
		return _cgen_offset;
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array.
	/// </summary>
	public static StatusPayload FromBytes (byte [] bytes) {
		return FromBytes(bytes, 0);
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array at a given offset.
	/// </summary>
	public static StatusPayload FromBytes (byte [] bytes, int offset) 
	{
		StatusPayload the_value = new StatusPayload();
		the_value.deserialize(bytes, offset);
		return the_value;
	}
	
	/// <summary>
	/// Deserialize an instance of this object from a byte array.
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int deserialize (byte [] _cgen_src, int _cgen_offset) 
	{
		_cgen_offset = EnumCodec.ReadPcalStatus(_cgen_src, _cgen_offset, out status);			
		
		return _cgen_offset;
	} // End of deserialize method.


	/// <summary>
	/// Get the total serialized length of this object.
	/// </summary>
	public int serialLength () {
		int serial_length = 0;
		// The size is asked of EnumCodec for the current Status. Set Status before sizing a buffer
		// so that the length matches what serialize writes.
		serial_length += EnumCodec.PcalStatusSize(Status);
			
		
		return serial_length;
	} // End of serialLength method.


	/// <summary>
	/// Output a string representation of this object.
	/// </summary>
	public override string ToString () 
	{
		string str = StringLookup.GetString(23614);
		
	    str += StringLookup.GetString(20845);
	    // The value is boxed so that the enum's own ToString prints the member name, or the number
	    // if the value is not a defined member.
	    str += ((object)Status).ToString();
	    str += StringLookup.GetString(24020);

		return str;
	}
	
}
