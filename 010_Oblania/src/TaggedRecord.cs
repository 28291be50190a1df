///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class TaggedRecord : IRecordSerializer
{
    //
    // Private members
    //
    private FadeCommand header;
    private ushort tag;
    
    //
    // Public members
    //
    public FadeCommand Header { get { return header; } set { header = value; } }
    public ushort Tag { get { return tag; } set { tag = value; } }
    
    //
    // Constructors
    //
    public TaggedRecord() {
        // Creates Header so deserialize can call ReadFrom on it; a header passed to the other
        // constructor must be non-null for every method below.
        header = new FadeCommand();
    }
    
    public TaggedRecord(FadeCommand headerValue, ushort tagValue) {
        header = headerValue;
        tag = tagValue;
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
    /// The header's own encoding comes first and the 2-byte Tag follows at the offset it returns,
    /// so the tag's position depends on the header's size.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Header.SerializeTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Tag);
        return _cgen_offset;
    }
    
    public static TaggedRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static TaggedRecord FromBytes(byte[] bytes, int offset) {
        TaggedRecord record = new TaggedRecord();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    /// <summary>
    /// Decodes into the existing Header object rather than replacing it, then reads Tag, in the
    /// same order serialize writes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out tag);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int numBytes = 0;
        // Header size plus 2 for Tag; this must match what serialize writes, since ToBytes
        // allocates exactly this.
        numBytes += Header.GetSerializedSize();
        numBytes += 2;
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Header" + " = ";
        result += Header.ToString();
        result += ",";
        result += " " + "Tag" + " = ";
        result += "h" + Tag.ToString("X4");
        result += " }";
        return result;
    }
}
