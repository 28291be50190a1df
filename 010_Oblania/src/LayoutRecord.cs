/// <summary>
/// Holds four 16-bit and two 32-bit values in a fixed mixed order and converts them to and from a
/// 16-byte layout. WriteTo and ReadFrom pass a running offset through BigEndianCodec field by field
/// in declaration order. ToBytes sizes its array with GetSize, and Parse and ParseAt fill a default
/// instance through ReadFrom. ToString builds labelled text from StringLookup entries.
/// </summary>
public class LayoutRecord {
    
    public ushort FirstWord { get { return firstWord; } set { firstWord = value; }}
    private ushort firstWord;
    
    public uint FirstDoubleWord { get { return firstDoubleWord; } set { firstDoubleWord = value; }}
    private uint firstDoubleWord;
    
    public ushort SecondWord { get { return secondWord; } set { secondWord = value; }}
    private ushort secondWord;
    
    public ushort ThirdWord { get { return thirdWord; } set { thirdWord = value; }}
    private ushort thirdWord;
    
    public ushort FourthWord { get { return fourthWord; } set { fourthWord = value; }}
    private ushort fourthWord;
    
    public uint SecondDoubleWord { get { return secondDoubleWord; } set { secondDoubleWord = value; }}
    private uint secondDoubleWord;
    
    public LayoutRecord()
    {
    }
    
    public LayoutRecord(System.UInt16 firstWordValue, System.UInt32 firstDoubleWordValue, System.UInt16 secondWordValue, System.UInt16 thirdWordValue, System.UInt16 fourthWordValue, System.UInt32 secondDoubleWordValue)
        : this()
    {
        firstWord = firstWordValue;
        firstDoubleWord = firstDoubleWordValue;
        secondWord = secondWordValue;
        thirdWord = thirdWordValue;
        fourthWord = fourthWordValue;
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
                // Fields are written in declaration order, not grouped by width. Counting from the
                // start of the record, the 32-bit values therefore begin at bytes 2 and 12 (2 + 4
                // + 2 + 2 + 2 = 12). ReadFrom must keep this order and use the matching codec call
                // for each width.
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.FirstWord);
                offset = BigEndianCodec.WriteUInt32(buffer, offset, this.FirstDoubleWord);
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.SecondWord);
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.ThirdWord);
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.FourthWord);
                offset = BigEndianCodec.WriteUInt32(buffer, offset, this.SecondDoubleWord);

        return offset;
    }
    
    public static LayoutRecord Parse(byte[] buffer)
    {
        return LayoutRecord.ParseAt(buffer, 0);
    }

    public static LayoutRecord ParseAt(byte[] buffer, int offset)
    {
        var value = new LayoutRecord();
        // ReadFrom's end offset is not returned; use ReadFrom directly to continue reading after
        // this record.
        value.ReadFrom(buffer, offset);
        return value;
    }
    public int ReadFrom(byte[] buffer, int offset)
    {
                // Reads mirror WriteTo step for step, storing through out into the backing fields.
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.firstWord);
                offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.firstDoubleWord);
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.secondWord);
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.thirdWord);
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.fourthWord);
                offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.secondDoubleWord);

        return offset;
    }
    public int GetSize()
    {
        int sizeInBytes = 0;
        // One term per field in write order: 2 + 4 + 2 + 2 + 2 + 4 = 16 bytes.
        sizeInBytes += 2;
        sizeInBytes += 4;
        sizeInBytes += 2;
        sizeInBytes += 2;
        sizeInBytes += 2;
        sizeInBytes += 4;
        return sizeInBytes;
    }
    
    public override string ToString()
    {
        var ret = StringLookup.GetString(23614);
            ret += StringLookup.GetString(73560);
            // The 16-bit fields share one format string and the 32-bit fields another, each after
            // the same prefix entry, with a separator entry between fields.
            ret = ret + StringLookup.GetString(23326) + this.FirstWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73025);
            ret = ret + StringLookup.GetString(23326) + this.FirstDoubleWord.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73544);
            ret = ret + StringLookup.GetString(23326) + this.SecondWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73532);
            ret = ret + StringLookup.GetString(23326) + this.ThirdWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(21405);
            ret = ret + StringLookup.GetString(23326) + this.FourthWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73516);
            ret = ret + StringLookup.GetString(23326) + this.SecondDoubleWord.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
