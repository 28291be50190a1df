/// <summary>
/// Holds two 16-bit and two 32-bit values and converts them to and from a 12-byte layout in
/// declaration order. WriteTo and ReadFrom pass a running offset through BigEndianCodec field by
/// field. ToBytes sizes its array with GetSize, and Parse and ParseAt fill a default instance
/// through ReadFrom. ToString builds labelled text from StringLookup entries.
/// </summary>
public class CountersRecord {
    
    public ushort FirstWord { get { return firstWord; } set { firstWord = value; }}
    private ushort firstWord;
    
    public ushort SecondWord { get { return secondWord; } set { secondWord = value; }}
    private ushort secondWord;
    
    public uint FirstDoubleWord { get { return firstDoubleWord; } set { firstDoubleWord = value; }}
    private uint firstDoubleWord;
    
    public uint SecondDoubleWord { get { return secondDoubleWord; } set { secondDoubleWord = value; }}
    private uint secondDoubleWord;
    
    public CountersRecord()
    {
    }
    
    public CountersRecord(System.UInt16 firstWordValue, System.UInt16 secondWordValue, System.UInt32 firstDoubleWordValue, System.UInt32 secondDoubleWordValue)
        : this()
    {
        firstWord = firstWordValue;
        secondWord = secondWordValue;
        firstDoubleWord = firstDoubleWordValue;
        secondDoubleWord = secondDoubleWordValue;
    }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
                // The 16-bit fields use the LE-suffixed codec calls and the 32-bit fields use the
                // unsuffixed ones. ReadFrom uses the matching read calls in the same order, so
                // changing one side without the other makes parsed values differ from those
                // written.
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.FirstWord);
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.SecondWord);
                offset = BigEndianCodec.WriteUInt32(buffer, offset, this.FirstDoubleWord);
                offset = BigEndianCodec.WriteUInt32(buffer, offset, this.SecondDoubleWord);

        return offset;
    }
    
    public static CountersRecord Parse(byte[] buffer)
    {
        return CountersRecord.ParseAt(buffer, 0);
    }

    public static CountersRecord ParseAt(byte[] buffer, int offset)
    {
        var value = new CountersRecord();
        // ReadFrom's end offset is dropped; call ReadFrom directly when the position after the
        // record matters.
        value.ReadFrom(buffer, offset);
        return value;
    }
    public int ReadFrom(byte[] buffer, int offset)
    {
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.firstWord);
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.secondWord);
                offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.firstDoubleWord);
                offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.secondDoubleWord);

        return offset;
    }
    public int GetSize()
    {
        int sizeInBytes = 0;
        // One term per field in write order: 2 + 2 + 4 + 4 = 12 bytes.
        sizeInBytes += 2;
        sizeInBytes += 2;
        sizeInBytes += 4;
        sizeInBytes += 4;
        return sizeInBytes;
    }
    
    public override string ToString()
    {
        var ret = StringLookup.GetString(23614);
            ret += StringLookup.GetString(20101);
            // Word fields share one format string and double-word fields another, each behind the
            // same prefix entry, with a separator entry between fields.
            ret = ret + StringLookup.GetString(23326) + this.FirstWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73497);
            ret = ret + StringLookup.GetString(23326) + this.SecondWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(22143);
            ret = ret + StringLookup.GetString(23326) + this.FirstDoubleWord.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(91333);
            ret = ret + StringLookup.GetString(23326) + this.SecondDoubleWord.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
