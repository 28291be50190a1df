/// <summary>
/// Holds two 16-bit values and converts them to and from a 4-byte layout, First then Second.
/// WriteTo and ReadFrom chain the offset through the same LE-suffixed BigEndianCodec calls. ToBytes
/// sizes its array with GetSize, and Parse and ParseAt fill a default instance via ReadFrom.
/// ToString formats both values from StringLookup entries.
/// </summary>
public class UShortPair3 {
    
    public ushort First { get { return first; } set { first = value; }}
    private ushort first;
    
    public ushort Second { get { return second; } set { second = value; }}
    private ushort second;
    
    public UShortPair3()
    {
    }
    
    public UShortPair3(System.UInt16 firstValue, System.UInt16 secondValue)
        : this()
    {
        first = firstValue;
        second = secondValue;
    }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
                // GetSize counts 2 bytes for each value, 4 in all, which is the array size ToBytes
                // allocates for this write.
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.First);
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.Second);

        return offset;
    }
    
    public static UShortPair3 Parse(byte[] buffer)
    {
        return UShortPair3.ParseAt(buffer, 0);
    }

    public static UShortPair3 ParseAt(byte[] buffer, int offset)
    {
        var value = new UShortPair3();
        // ReadFrom's end offset is discarded; call ReadFrom directly to continue past this pair.
        value.ReadFrom(buffer, offset);
        return value;
    }
    public int ReadFrom(byte[] buffer, int offset)
    {
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.first);
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out this.second);

        return offset;
    }
    public int GetSize()
    {
        int sizeInBytes = 0;
        sizeInBytes += 2;
        sizeInBytes += 2;
        return sizeInBytes;
    }
    
    public override string ToString()
    {
        var ret = StringLookup.GetString(23614);
            ret += StringLookup.GetString(73486);
            ret = ret + StringLookup.GetString(23326) + this.First.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73715);
            ret = ret + StringLookup.GetString(23326) + this.Second.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
