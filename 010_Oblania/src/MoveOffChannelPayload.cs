using System;
using System.Text;

/// <summary>
/// A fixed five-byte payload: a channel byte followed by a 32-bit timeout, both big-endian.
/// </summary>
public class MoveOffChannelPayload : IRecordSerializer {
	private byte channel;
	private uint timeout;
	/// <summary>Byte 1 of packet.</summary>
	public byte Channel {
	    get { return channel; } 
	    set { channel = value; } 
	}
		
	/// <summary>Bytes 2-5 of packet.</summary>
	public uint Timeout {
	    get { return timeout; } 
	    set { timeout = value; } 
	}

	
	public MoveOffChannelPayload ()
	{ }
	public MoveOffChannelPayload (byte initialChannel, uint initialTimeout)
	{
		channel = initialChannel;
		timeout = initialTimeout;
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
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Channel); 
		// The timeout goes out most significant byte first. For example, 1000 (0x000003E8) is
		// written as 00 00 03 E8.
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timeout); 
		
		return _cgen_offset;
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array.
	/// </summary>
	public static MoveOffChannelPayload FromBytes (byte [] bytes) {
		return FromBytes(bytes, 0);
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array at a given offset.
	/// </summary>
	public static MoveOffChannelPayload FromBytes (byte [] bytes, int offset) 
	{
		MoveOffChannelPayload the_value = new MoveOffChannelPayload();
		the_value.deserialize(bytes, offset);
		return the_value;
	}
	
	/// <summary>
	/// Deserialize an instance of this object from a byte array.
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int deserialize (byte [] _cgen_src, int _cgen_offset) 
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel);			
		// The read order must match serialize. The channel is at offset and the timeout occupies
		// offset+1 to offset+4.
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out timeout);			
		
		return _cgen_offset;
	} // End of deserialize method.


	/// <summary>
	/// Get the total serialized length of this object.
	/// </summary>
	public int serialLength () {
		int serial_length = 0;
		serial_length++;
		// One byte for the channel plus four for the uint timeout gives 5 bytes, whatever the
		// values are.
		serial_length += 4;
			
		
		return serial_length;
	} // End of serialLength method.


	/// <summary>
	/// Output a string representation of this object.
	/// </summary>
	public override string ToString () 
	{
		string str = StringLookup.GetString(23614);
	
	    str += StringLookup.GetString(22349);
	    
	    str += StringLookup.GetString(23326) +  (Channel.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(19631);
	    
	    // The timeout uses a different format string from the byte fields because it is a 32-bit
	    // value.
	    str += StringLookup.GetString(23326) +  (Timeout.ToString(StringLookup.GetString(23549)));
		str += StringLookup.GetString(24020);

		return str;
	}
	
}
