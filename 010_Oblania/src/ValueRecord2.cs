///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class ValueRecord2 : IRecordSerializer
{
    //
    // Private members
    //
    private ushort value;
    
    //
    // Public members
    //
    public ushort Value { get { return this.value; } set { this.value = value; } }
    
    //
    // Constructors
    //
    public ValueRecord2() {
    }
    
    /// <summary>
    /// Here value is the field, since the parameter has another name; in the Value setter
    /// this.value is needed because there value means the incoming value.
    /// </summary>
    public ValueRecord2(ushort initialValue) {
        value = initialValue;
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
    /// The whole encoding is this one 2-byte value, so the returned offset is the start plus 2.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }
    
    public static ValueRecord2 FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static ValueRecord2 FromBytes(byte[] bytes, int offset) {
        ValueRecord2 record = new ValueRecord2();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // out value binds the field directly, as no local or parameter in this method shares its
        // name.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out value);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int numBytes = 0;
        // Always 2 bytes, independent of the value.
        numBytes += 2;
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Value" + " = ";
        result += "h" + Value.ToString("X4");
        result += " }";
        return result;
    }
}
