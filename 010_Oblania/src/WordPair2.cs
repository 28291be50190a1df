/// <summary>
/// Two big-endian ushorts, 4 bytes in all.
/// </summary>
public class WordPair2
{
    private ushort first;
    // gets/sets Json field #1 - lightCount
    public ushort First
    {
        get { return first; }
        set { first = value; }
    }
    private ushort second;
    // gets/sets Json field #2 - unknown
    public ushort Second
    {
        get { return second; }
        set { second = value; }
    }

    public WordPair2()
    {
    }

    public WordPair2(ushort first, ushort second)
    {
        this.first = first;
        this.second = second;
    }

    // Serialize()
    public byte[] ToBytes()
    {
        // allocate a byte array for the struct data
        var buffer = new byte[GetSize()];
        // Serialize to byte array
        WriteTo(buffer, 0);
        return buffer;
    }

    // Serialize(byte[] buffer, int bufferOffset)
    public int WriteTo(byte[] buffer, int bufferOffset)
    {
        // High byte first, e.g. 0x1234 is written as 12 34.
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, First); // ushort First
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Second); // ushort Second
        return bufferOffset;
    }

    // Returns a new instance of the WordPair2 class
    // Deserialize(byte[] buffer)
    public static WordPair2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the WordPair2 class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static WordPair2 ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new WordPair2();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Must read in the same order as WriteTo. Swapping the two lines silently exchanges First
        // and Second.
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out first); // ushort first
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out second); // ushort second

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 2; // ushort First
        sizeInBytes += 2; // ushort Second

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"lightCount\" : ";
        // Hex output with no leading zeros, e.g. 0x0010 prints as 10.
        result += "\"" + First.ToString("x");
        result += ",\r\n";
        result += "   \"unknown\" : ";
        result += "\"" + Second.ToString("x");
        result += "\r\n";
        result += "}";

        return result;
    }
}
