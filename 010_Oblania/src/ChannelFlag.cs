/// <summary>
/// Fixed one-byte record holding a single flag.
/// </summary>
public class ChannelFlag: IRecordSerializer 
{
private byte flag;

public byte Flag { get { return flag; } set { flag = value; } }

/// <summary>
/// Default constructor
/// </summary>
public ChannelFlag()
: base() {
}

/// <summary>
/// Initializing constructor
/// </summary>
public ChannelFlag(byte flag)
: base() {
	this.flag = flag;
}

public byte[] ToBytes() 
{
byte[] buffer = new byte[serialLength()];
serialize(buffer, 0);
return buffer;
}

/// <summary>
/// Returns the offset just past the single byte written, for example 5 becomes 6.
/// </summary>
public int serialize(byte[] _cgen_dest, int _cgen_offset) 
{
_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flag);
return _cgen_offset;
}

public static ChannelFlag FromBytes(byte[] bytes) {
	return FromBytesAt(bytes, 0);
}

/// <summary>
/// The caller must supply at least one byte at the offset; the result starts with a default flag
/// that is then overwritten.
/// </summary>
public static ChannelFlag FromBytesAt(byte[] bytes, int offset) {
	ChannelFlag value = new ChannelFlag();
	value.deserialize(bytes, offset);
	return value;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset)  
{
_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out flag);
return _cgen_offset;
}

/// <summary>
/// Return the number of bytes that would be required to serialize this data type.
//// This would be used for allocating memory to hold the serialized data.
/// </summary>
public int serialLength() 
{
// Must match serialize; ToBytes allocates exactly this many bytes, which is 1.
int length = 0;
length += 1;	// flag
return length;
}

/// <summary> 
/// Human readable string representation of this object.
/// </summary> 
public override string ToString() {
	string ret_value = StringLookup.GetString(23614);
	ret_value += StringLookup.GetString(20401);
	ret_value += StringLookup.GetString(23326) + Flag.ToString(StringLookup.GetString(23495));
	ret_value += StringLookup.GetString(24020);
	return ret_value;
}



}
