/// <summary>
/// Holds six 8-byte blocks and a one-byte flag, and converts them to and from a 49-byte layout.
/// WriteTo and ReadFrom walk the same order, first block through sixth and then the flag. They pass
/// a running offset through BigEndianCodec one byte at a time and return where they stopped.
/// ToBytes sizes a fresh array with GetSize before writing, and Parse and ParseAt fill a default
/// instance through ReadFrom. ToString builds a text form from StringLookup entries.
/// </summary>
public class BlockSetWithFlag {
    /// <summary>
    /// The field initializers, the WriteTo and ReadFrom loops and GetSize all use a literal 8 and
    /// never read these constants, so changing a length means editing every one of those places
    /// together.
    /// </summary>
    public const uint FirstBlockLength = 8;
    public const uint SecondBlockLength = 8;
    public const uint ThirdBlockLength = 8;
    public const uint FourthBlockLength = 8;
    public const uint FifthBlockLength = 8;
    public const uint SixthBlockLength = 8;
    public byte[] FirstBlock{get{return firstBlock;} set{firstBlock = value;}}
    public byte[] SecondBlock{get{return secondBlock;} set{secondBlock = value;}}
    public byte[] ThirdBlock{get{return thirdBlock;} set{thirdBlock = value;}}
    public byte[] FourthBlock{get{return fourthBlock;} set{fourthBlock = value;}}
    public byte[] FifthBlock{get{return fifthBlock;} set{fifthBlock = value;}}
    public byte[] SixthBlock{get{return sixthBlock;} set{sixthBlock = value;}}
    public byte Flag{get{return flag;} set{flag = value;}}
    private byte flag;
    private byte[] firstBlock= new byte[8];
    private byte[] secondBlock= new byte[8];
    private byte[] thirdBlock= new byte[8];
    private byte[] fourthBlock= new byte[8];
    private byte[] fifthBlock= new byte[8];
    private byte[] sixthBlock= new byte[8];
    
    public BlockSetWithFlag()
    {
    }
    
    /// <summary>
    /// Stores the given array references without copying them or checking their lengths. A later
    /// ReadFrom on this instance writes into those same arrays. An array shorter than 8 makes
    /// WriteTo or ReadFrom throw IndexOutOfRangeException.
    /// </summary>
    public BlockSetWithFlag(System.Byte[] first, System.Byte[] second, System.Byte[] third, System.Byte[] fourth, System.Byte[] fifth, System.Byte[] sixth, System.Byte flagValue)
        : this()
    {
        firstBlock = first;
        secondBlock = second;
        thirdBlock = third;
        fourthBlock = fourth;
        fifthBlock = fifth;
        sixthBlock = sixth;
        flag = flagValue;
    }
    public byte[] ToBytes()
    {
        // GetSize gives 49, so the array holds exactly one record written from offset 0, and the
        // offset WriteTo returns is not needed here.
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // Each codec call's return value becomes the offset for the next byte, so each block goes
        // out in index order 0 to 7, the blocks follow one another, and the flag comes last.
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.ThirdBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FourthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.FifthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.WriteByte(buffer, offset, this.SixthBlock[c]);
            offset = BigEndianCodec.WriteByte(buffer, offset, this.Flag);

        return offset;
    }
    
    public static BlockSetWithFlag Parse(byte[] buffer)
    {
        return BlockSetWithFlag.ParseAt(buffer, 0);
    }

    public static BlockSetWithFlag ParseAt(byte[] buffer, int offset)
    {
        var value = new BlockSetWithFlag();
        // The default instance's zeroed 8-byte arrays receive the bytes. ReadFrom's end offset is
        // dropped, so callers that need the position after this record should call ReadFrom
        // themselves.
        value.ReadFrom(buffer, offset);
        return value;
    }
    public int ReadFrom(byte[] buffer, int offset)
    {
        // Must stay in the same order as WriteTo. Because out writes into the existing arrays,
        // bytes land in whatever arrays the properties currently reference, and a null block
        // throws NullReferenceException.
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.firstBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.secondBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.thirdBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.fourthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.fifthBlock[c]);
        for(int c = 0; c < 8; c++) offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.sixthBlock[c]);
            offset = BigEndianCodec.ReadByteLE(buffer, offset, out this.flag);

        return offset;
    }
    public int GetSize()
    {
        int sizeInBytes = 0;
        // Six blocks of 8 bytes plus the 1-byte flag: 6 × 8 + 1 = 49.
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 8;
        sizeInBytes += 1;
        return sizeInBytes;
    }
    
    public override string ToString()
    {
        var ret = StringLookup.GetString(23614);
            ret += StringLookup.GetString(73421);
        
        // The separator starts as one lookup entry and switches to another after the first byte,
        // so the first element of each block gets a different lead-in from the other seven.
        var firstSeparator = StringLookup.GetString(23497);
        for(int a = 0; a < 8; a++)
        {
            ret += firstSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FirstBlock[a].ToString(StringLookup.GetString(23495)) ;
            firstSeparator = StringLookup.GetString(23589); }
        // Closes this block's list and appends the separator and the next block's label. Blocks
        // two through six repeat the same pattern.
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73404);
        
        var secondSeparator = StringLookup.GetString(23497);
        for(int b = 0; b < 8; b++)
        {
            ret += secondSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.SecondBlock[b].ToString(StringLookup.GetString(23495)) ;
            secondSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73391);
        
        var thirdSeparator = StringLookup.GetString(23497);
        for(int c = 0; c < 8; c++)
        {
            ret += thirdSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.ThirdBlock[c].ToString(StringLookup.GetString(23495)) ;
            thirdSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73375);
        
        var fourthSeparator = StringLookup.GetString(23497);
        for(int d = 0; d < 8; d++)
        {
            ret += fourthSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FourthBlock[d].ToString(StringLookup.GetString(23495)) ;
            fourthSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73359);
        
        var fifthSeparator = StringLookup.GetString(23497);
        for(int e = 0; e < 8; e++)
        {
            ret += fifthSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.FifthBlock[e].ToString(StringLookup.GetString(23495)) ;
            fifthSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73594);
        
        var sixthSeparator = StringLookup.GetString(23497);
        for(int f = 0; f < 8; f++)
        {
            ret += sixthSeparator;
            ret = ret + StringLookup.GetString(23326)+  this.SixthBlock[f].ToString(StringLookup.GetString(23495)) ;
            sixthSeparator = StringLookup.GetString(23589); }
        ret += StringLookup.GetString(23479);
            ret += StringLookup.GetString(23589);
            ret += StringLookup.GetString(73577);
            // The flag is formatted with the same prefix and format string as the block bytes, and
            // one last entry closes the text.
            ret = ret + StringLookup.GetString(23326) + this.Flag.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
