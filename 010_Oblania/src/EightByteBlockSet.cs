/// <summary>
/// Holds five 8-byte blocks and converts them to and from a 40-byte layout. WriteTo and ReadFrom
/// walk the blocks first to fifth, passing a running offset through BigEndianCodec one byte at a
/// time and returning where they stopped. ToBytes sizes a fresh array with GetSize, and Parse and
/// ParseAt fill a default instance through ReadFrom. ToString assembles text from StringLookup
/// entries.
/// </summary>
public class EightByteBlockSet {
    /// <summary>
    /// The initializers, the loops and GetSize all use a literal 8 and never read these constants,
    /// so a length change must be made in each of those places.
    /// </summary>
    public const uint FirstBlockLength = 8;
    public const uint SecondBlockLength = 8;
    public const uint ThirdBlockLength = 8;
    public const uint FourthBlockLength = 8;
    public const uint FifthBlockLength = 8;
    public byte[] FirstBlock{get{return firstBlock;} set{firstBlock = value;}}
    public byte[] SecondBlock{get{return secondBlock;} set{secondBlock = value;}}
    public byte[] ThirdBlock{get{return thirdBlock;} set{thirdBlock = value;}}
    public byte[] FourthBlock{get{return fourthBlock;} set{fourthBlock = value;}}
    public byte[] FifthBlock{get{return fifthBlock;} set{fifthBlock = value;}}
    private byte[] firstBlock= new byte[8];
    private byte[] secondBlock= new byte[8];
    private byte[] thirdBlock= new byte[8];
    private byte[] fourthBlock= new byte[8];
    private byte[] fifthBlock= new byte[8];
    
    public EightByteBlockSet()
    {
    }
    
    /// <summary>
    /// Keeps the given array references as they are, with no copy and no length check. ReadFrom
    /// later overwrites those same arrays in place. Any array shorter than 8 causes
    /// IndexOutOfRangeException when the instance is written or read.
    /// </summary>
    public EightByteBlockSet(System.Byte[] first, System.Byte[] second, System.Byte[] third, System.Byte[] fourth, System.Byte[] fifth)
        : this()
    {
        firstBlock = first;
        secondBlock = second;
        thirdBlock = third;
        fourthBlock = fourth;
        fifthBlock = fifth;
    }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // The offset returned by each call feeds the next, so bytes go out in index order within
        // each block and the blocks follow one another with no gap or count prefix.
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.ThirdBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FourthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FifthBlock[c]);

        return offset;
    }
    
    public static EightByteBlockSet Parse(byte[] buffer)
    {
        return EightByteBlockSet.ParseAt(buffer, 0);
    }

    public static EightByteBlockSet ParseAt(byte[] buffer, int offset)
    {
        var value = new EightByteBlockSet();
        // The fresh instance's zeroed arrays are filled, and ReadFrom's end offset is discarded;
        // callers that need the position after the record should call ReadFrom directly.
        value.ReadFrom(buffer, offset);
        return value;
    }
    public int ReadFrom(byte[] buffer, int offset)
    {
        // Mirrors the WriteTo order exactly. Bytes are stored through out into the arrays the
        // properties currently reference, so a null block throws NullReferenceException.
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.firstBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.secondBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.thirdBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.fourthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.fifthBlock[c]);

        return offset;
    }
    public int GetSize()
    {
        int sizeInBytes = 0;
        // Five blocks of 8 bytes: 5 × 8 = 40.
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        return sizeInBytes;
    }
    
    public override string ToString()
    {
        var ret = StringLookup.GetString(23614);
            ret += StringLookup.GetString(73240);
        
        // The separator begins as one lookup entry and becomes another after the first byte, so
        // only the first element of each block gets the initial lead-in.
        var firstSeparator = StringLookup.GetString(23497);
        for(int g = 0; g < 8; g++)
        {
            ret += firstSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FirstBlock[g].ToString(StringLookup.GetString(23495)) ;
            firstSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73227);
        
        var secondSeparator = StringLookup.GetString(23497);
        for(int h = 0; h < 8; h++)
        {
            ret += secondSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.SecondBlock[h].ToString(StringLookup.GetString(23495)) ;
            secondSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73466);
        
        var thirdSeparator = StringLookup.GetString(23497);
        for(int k = 0; k < 8; k++)
        {
            ret += thirdSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.ThirdBlock[k].ToString(StringLookup.GetString(23495)) ;
            thirdSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73453);
        
        var fourthSeparator = StringLookup.GetString(23497);
        for(int l = 0; l < 8; l++)
        {
            ret += fourthSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FourthBlock[l].ToString(StringLookup.GetString(23495)) ;
            fourthSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73437);
        
        var fifthSeparator = StringLookup.GetString(23497);
        for(int m = 0; m < 8; m++)
        {
            ret += fifthSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FifthBlock[m].ToString(StringLookup.GetString(23495)) ;
            fifthSeparator = StringLookup.GetString(23589); }
        // Unlike the earlier blocks, the fifth block's closing entry is followed directly by the
        // final entry, with no separator or further label.
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
