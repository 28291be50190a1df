/// <summary>
/// A big-endian uint followed by a ushort, 6 bytes in all.
/// </summary>
public class DurationRecord
{
    private uint ticks;
    // gets/sets Json field #1 - serial
    public uint Ticks
    {
        get { return ticks; }
        set { ticks = value; }
    }
    private ushort offset;
    // gets/sets Json field #2 - mfgCode
    public ushort Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public DurationRecord()
    {
    }

    public DurationRecord(uint ticks, ushort offset)
    {
        this.ticks = ticks;
        this.offset = offset;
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
        // The 4-byte value goes first, high byte first, e.g. 1 is written as 00 00 00 01.
        bufferOffset = BigEndianCodec.WriteUInt32(buffer, bufferOffset, Ticks); // uint Ticks
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Offset); // ushort Offset
        return bufferOffset;
    }

    // Returns a new instance of the DurationRecord class
    // Deserialize(byte[] buffer)
    public static DurationRecord Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the DurationRecord class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static DurationRecord ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new DurationRecord();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Reads 4 then 2 bytes, so the returned offset is the input offset plus 6.
        bufferOffset = BigEndianCodec.ReadUInt32(buffer, bufferOffset, out ticks); // uint ticks
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out offset); // ushort offset

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 4; // uint Ticks
        sizeInBytes += 2; // ushort Offset

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"serial\" : ";
        // Ticks prints in decimal but Offset prints in hex, so the two fields read differently in
        // the text output.
        result += "\"" + Ticks.ToString("d");
        result += ",\r\n";
        result += "   \"mfgCode\" : ";
        result += "\"" + Offset.ToString("x");
        result += "\r\n";
        result += "}";

        return result;
    }
}
