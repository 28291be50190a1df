/// <summary>
/// Enum interface type, whose width is set by EnumCodec, followed by two big-endian ushorts.
/// </summary>
public class InterfaceRecord
{
    private EnumCodec.InterfaceType interfaceType;
    // gets/sets Json field #1 - interface
    public EnumCodec.InterfaceType Interface
    {
        get { return interfaceType; }
        set { interfaceType = value; }
    }
    private ushort port;
    // gets/sets Json field #2 - bitsPerColor
    public ushort Port
    {
        get { return port; }
        set { port = value; }
    }
    private ushort channel;
    // gets/sets Json field #3 - holdoff
    public ushort Channel
    {
        get { return channel; }
        set { channel = value; }
    }

    public InterfaceRecord()
    {
    }

    public InterfaceRecord(EnumCodec.InterfaceType interfaceType, ushort port, ushort channel)
    {
        this.interfaceType = interfaceType;
        this.port = port;
        this.channel = channel;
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
        // The enum comes first, so the offsets of Port and Channel depend on how wide the codec
        // writes it.
        bufferOffset = EnumCodec.WriteInterfaceType(buffer, bufferOffset, Interface); // EnumCodec.InterfaceType Interface
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Port); // ushort Port
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Channel); // ushort Channel
        return bufferOffset;
    }

    // Returns a new instance of the InterfaceRecord class
    // Deserialize(byte[] buffer)
    public static InterfaceRecord Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the InterfaceRecord class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static InterfaceRecord ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new InterfaceRecord();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Must use the same enum width as WriteInterfaceType, or Port and Channel are read from
        // the wrong bytes.
        bufferOffset = EnumCodec.ReadInterfaceType(buffer, bufferOffset, out interfaceType); // EnumCodec.InterfaceType interfaceType
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out port); // ushort port
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out channel); // ushort channel

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        // The size is taken from the current value, so GetSize can change when Interface changes.
        sizeInBytes += EnumCodec.GetInterfaceTypeSize(Interface);
        sizeInBytes += 2; // ushort Port
        sizeInBytes += 2; // ushort Channel

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"interface\" : ";
        result += "" + Interface.ToString();
        result += ",\r\n";
        result += "   \"bitsPerColor\" : ";
        // Port and Channel print under the JSON names bitsPerColor and holdoff, in hex.
        result += "\"" + Port.ToString("x");
        result += ",\r\n";
        result += "   \"holdoff\" : ";
        result += "\"" + Channel.ToString("x");
        result += "\r\n";
        result += "}";

        return result;
    }
}
