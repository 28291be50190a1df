///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class WrappedRecord2 : IRecordSerializer
{
    //
    // Private members
    //
    private ShortId content;
    
    //
    // Public members
    //
    public ShortId Content { get { return content; } set { content = value; } }
    
    //
    // Constructors
    //
    public WrappedRecord2() {
        // Creates Content so deserialize can call ReadFrom on it; the other constructor keeps the
        // given instance, which must be non-null.
        content = new ShortId();
    }
    
    public WrappedRecord2(ShortId value) {
        content = value;
    }
    
    //
    // Public methods
    //
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        
        serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Adds no bytes of its own: the encoding is exactly Content's, starting at the given
        // offset.
        _cgen_offset = Content.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static WrappedRecord2 FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static WrappedRecord2 FromBytes(byte[] bytes, int offset) {
        WrappedRecord2 record = new WrappedRecord2();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Decodes into the existing Content object and returns the offset it reports.
        _cgen_offset = Content.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int numBytes = 0;
        // Equal to Content.GetSize(); ToBytes allocates exactly this, so it must match what
        // WriteTo writes.
        numBytes += Content.GetSize();
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Content" + " = ";
        result += Content.ToString();
        result += " }";
        return result;
    }
}
