/// <summary>
/// Fixed three-byte record: one byte of kind followed by a 16-bit length written through the
/// big-endian codec.
/// </summary>
public class ChannelHeader: IRecordSerializer 
{
private byte kind;
private ushort length;

public byte Kind { get { return kind; } set { kind = value; } }public ushort Length { get { return length; } set { length = value; } }

/// <summary>
/// Default constructor
/// </summary>
public ChannelHeader()
: base() {
}

/// <summary>
/// Initializing constructor
/// </summary>
public ChannelHeader(byte kind, ushort length)
: base() {
	this.kind = kind;
	this.length = length;
}

public byte[] ToBytes() 
{
byte[] buffer = new byte[serialLength()];
serialize(buffer, 0);
return buffer;
}

/// <summary>
/// Writes three bytes starting at the offset and returns the offset just past them, so records can
/// be chained into one buffer.
/// </summary>
public int serialize(byte[] _cgen_dest, int _cgen_offset) 
{
_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Kind);
// Length goes after kind; swapping these two writes changes the wire layout and breaks every
// reader.
_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Length);
return _cgen_offset;
}

public static ChannelHeader FromBytes(byte[] bytes) {
	return FromBytesAt(bytes, 0);
}

public static ChannelHeader FromBytesAt(byte[] bytes, int offset) {
	ChannelHeader value = new ChannelHeader();
	value.deserialize(bytes, offset);
	return value;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset)  
{
// Reads into the backing fields directly, in the same order serialize writes them.
_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out kind);
_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out length);
return _cgen_offset;
}

/// <summary>
/// Return the number of bytes that would be required to serialize this data type.
//// This would be used for allocating memory to hold the serialized data.
/// </summary>
public int serialLength() 
{
// Must stay equal to the bytes serialize writes; ToBytes sizes its buffer from this, so 1 + 2
// gives 3.
int length = 0;
length += 1;	// kind
length += 2;	// length
return length;
}

/// <summary> 
/// Human readable string representation of this object.
/// </summary> 
public override string ToString() {
	string ret_value = StringLookup.GetString(23614);
	ret_value += StringLookup.GetString(20401);
	ret_value += StringLookup.GetString(23326) + Kind.ToString(StringLookup.GetString(23495));
	ret_value += StringLookup.GetString(23589);
	ret_value += StringLookup.GetString(19302);
	ret_value += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
	ret_value += StringLookup.GetString(24020);
	return ret_value;
}



}
