/// <summary>
/// Two single bytes, 2 bytes on the wire. Byte order does not matter here.
/// </summary>
public class TwoByteRecord
{
    private byte first;
    // gets/sets Json field #1 - externalOffset
    public byte First
    {
        get { return first; }
        set { first = value; }
    }
    private byte second;
    // gets/sets Json field #2 - circularOffset
    public byte Second
    {
        get { return second; }
        set { second = value; }
    }

    public TwoByteRecord()
    {
    }

    public TwoByteRecord(byte first, byte second)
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
        bufferOffset = BigEndianCodec.WriteByte(buffer, bufferOffset, First); // byte First
        bufferOffset = BigEndianCodec.WriteByte(buffer, bufferOffset, Second); // byte Second
        return bufferOffset;
    }

    // Returns a new instance of the TwoByteRecord class
    // Deserialize(byte[] buffer)
    public static TwoByteRecord Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the TwoByteRecord class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static TwoByteRecord ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new TwoByteRecord();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Each read moves the offset forward by one, e.g. offset 7 becomes 9 after both reads.
        bufferOffset = BigEndianCodec.ReadByte(buffer, bufferOffset, out first); // byte first
        bufferOffset = BigEndianCodec.ReadByte(buffer, bufferOffset, out second); // byte second

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 1; // byte First
        sizeInBytes += 1; // byte Second

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"externalOffset\" : ";
        // "d3" pads to three digits, e.g. 5 prints as 005. The opening quote is left unclosed.
        result += "\"" + First.ToString("d3");
        result += ",\r\n";
        result += "   \"circularOffset\" : ";
        result += "\"" + Second.ToString("d3");
        result += "\r\n";
        result += "}";

        return result;
    }
}
