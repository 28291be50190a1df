///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class PublishHeader : IRecordSerializer
{
    //
    // Private members
    //
    private ushort identifier;
    private ushort revision;
    private CodecBlock details;
    private EnumCodec.PublishOptions options;
    private byte priority;
    
    //
    // Public members
    //
    public ushort Identifier { get { return identifier; } set { identifier = value; } }
    public ushort Revision { get { return revision; } set { revision = value; } }
    public CodecBlock Details { get { return details; } set { details = value; } }
    public EnumCodec.PublishOptions Options { get { return options; } set { options = value; } }
    public byte Priority { get { return priority; } set { priority = value; } }
    
    //
    // Constructors
    //
    public PublishHeader() {
        // Creates Details so deserialize can call ReadVector on it; the five-argument constructor
        // instead takes the caller's block, which must be non-null for any of the methods below.
        details = new CodecBlock();
    }
    
    public PublishHeader(ushort identifierValue, ushort revisionValue, CodecBlock detailsValue, EnumCodec.PublishOptions optionsValue, byte priorityValue) {
        identifier = identifierValue;
        revision = revisionValue;
        details = detailsValue;
        options = optionsValue;
        priority = priorityValue;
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
    /// Layout: Identifier (2 bytes), Revision (2 bytes), the Details vector, Options in EnumCodec's
    /// encoding, then Priority (1 byte); the fields after Details land at offsets that depend on
    /// how long the vector is.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Identifier);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Revision);
        _cgen_offset = Details.WriteVector(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WritePublishOptions(_cgen_dest, _cgen_offset, Options);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Priority);
        return _cgen_offset;
    }
    
    public static PublishHeader FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static PublishHeader FromBytes(byte[] bytes, int offset) {
        PublishHeader record = new PublishHeader();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out identifier);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out revision);
        // Decodes into the existing Details object and continues from the offset it returns;
        // Options and Priority are found only through that offset, so this order must match
        // serialize.
        _cgen_offset = Details.ReadVector(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadPublishOptions(_cgen_src, _cgen_offset, out options);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out priority);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The sum is 2 + 2 + 1 = 5 fixed bytes plus the vector length and the size EnumCodec gives for
    /// the current Options value; ToBytes allocates exactly this, so it must agree with serialize.
    /// </summary>
    public int serialLength() {
        int numBytes = 0;
        numBytes += 2;
        numBytes += 2;
        numBytes += Details.VectorLength();
        numBytes += EnumCodec.SizeOfPublishOptions(Options);
        numBytes += 1;
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Identifier" + " = ";
        result += "h" + Identifier.ToString("X4");
        result += ",";
        result += " " + "Revision" + " = ";
        result += "h" + Revision.ToString("X4");
        result += ",";
        result += " " + "Details" + " = ";
        result += Details.ToString();
        result += ",";
        result += " " + "Options" + " = ";
        // Options prints through its enum ToString rather than as hex, unlike the numeric fields.
        result += Options.ToString();
        result += ",";
        result += " " + "Priority" + " = ";
        result += "h" + Priority.ToString("X2");
        result += " }";
        return result;
    }
}
