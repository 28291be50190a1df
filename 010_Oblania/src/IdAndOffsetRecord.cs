///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class IdAndOffsetRecord : IRecordSerializer
{
    //
    // Private members
    //
    private ushort id;
    private uint offset;
    
    //
    // Public members
    //
    public ushort Id { get { return id; } set { id = value; } }
    public uint Offset { get { return offset; } set { offset = value; } }
    
    //
    // Constructors
    //
    public IdAndOffsetRecord() {
    }
    
    public IdAndOffsetRecord(ushort idValue, uint offsetValue) {
        id = idValue;
        offset = offsetValue;
    }
    
    //
    // Public methods
    //
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        
        serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// Writes a 2-byte Id then a 4-byte Offset through BigEndianCodec and returns the start offset
    /// plus 6; Offset is a value stored in the record, not the write position.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Id);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Offset);
        return _cgen_offset;
    }
    
    public static IdAndOffsetRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static IdAndOffsetRecord FromBytes(byte[] bytes, int startOffset) {
        IdAndOffsetRecord record = new IdAndOffsetRecord();
        
        record.deserialize(bytes, startOffset);
        return record;
    }
    
    /// <summary>
    /// Reads straight into the backing fields through out parameters, in the order serialize wrote
    /// them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out id);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Fixed size: 2 bytes for Id plus 4 for Offset is 6, whatever the values.
    /// </summary>
    public int serialLength() {
        int numBytes = 0;
        numBytes += 2;
        numBytes += 4;
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Id" + " = ";
        // X4 and X8 zero-pad to the full width, so Id 0x1A prints as h001A and an Offset of 0x1A
        // as h0000001A.
        result += "h" + Id.ToString("X4");
        result += ",";
        result += " " + "Offset" + " = ";
        result += "h" + Offset.ToString("X8");
        result += " }";
        return result;
    }
}
