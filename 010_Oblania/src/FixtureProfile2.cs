/// <summary>
/// Three enum fields whose wire width is decided by EnumCodec, so the size of this record is not
/// fixed by the code in this class.
/// </summary>
public class FixtureProfile2
    // Generic Configuration for a DMX 
{
    private EnumCodec.DmxBitSize bitSize;
    // gets/sets Json field #1 - bitSize
    public EnumCodec.DmxBitSize BitSize
    {
        get { return bitSize; }
        set { bitSize = value; }
    }
    private EnumCodec.DmxOptions options;
    // gets/sets Json field #2 - dmxOptions
    public EnumCodec.DmxOptions Options
    {
        get { return options; }
        set { options = value; }
    }
    private EnumCodec.DmxFixtureType fixtureType;
    // gets/sets Json field #3 - fixtureType
    public EnumCodec.DmxFixtureType FixtureType
    {
        get { return fixtureType; }
        set { fixtureType = value; }
    }

    public FixtureProfile2()
    {
    }

    public FixtureProfile2(EnumCodec.DmxBitSize bitSize, EnumCodec.DmxOptions options, EnumCodec.DmxFixtureType fixtureType)
    {
        this.bitSize = bitSize;
        this.options = options;
        this.fixtureType = fixtureType;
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
        // The write order bitSize, options, fixtureType must match the read order in ReadFrom.
        bufferOffset = EnumCodec.WriteDmxBitSize(buffer, bufferOffset, BitSize); // EnumCodec.DmxBitSize BitSize
        bufferOffset = EnumCodec.WriteDmxOptions(buffer, bufferOffset, Options); // EnumCodec.DmxOptions Options
        bufferOffset = EnumCodec.WriteDmxFixtureType(buffer, bufferOffset, FixtureType); // EnumCodec.DmxFixtureType FixtureType
        return bufferOffset;
    }

    // Returns a new instance of the FixtureProfile2 class
    // Deserialize(byte[] buffer)
    public static FixtureProfile2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the FixtureProfile2 class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static FixtureProfile2 ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new FixtureProfile2();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Enum values come back as the codec decodes them. This class does not check them against
        // the defined enum members.
        bufferOffset = EnumCodec.ReadDmxBitSize(buffer, bufferOffset, out bitSize); // EnumCodec.DmxBitSize bitSize
        bufferOffset = EnumCodec.ReadDmxOptions(buffer, bufferOffset, out options); // EnumCodec.DmxOptions options
        bufferOffset = EnumCodec.ReadDmxFixtureType(buffer, bufferOffset, out fixtureType); // EnumCodec.DmxFixtureType fixtureType

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        // Each size is asked for per value, which leaves room for encodings that vary in width.
        // GetSize must be called again after a field changes.
        sizeInBytes += EnumCodec.SizeOfDmxBitSize(BitSize);
        sizeInBytes += EnumCodec.SizeOfDmxOptions(Options);
        sizeInBytes += EnumCodec.SizeOfDmxFixtureType(FixtureType);

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"bitSize\" : ";
        // Enums print by member name without quotes. A value with no named member prints as its
        // number.
        result += "" + BitSize.ToString();
        result += ",\r\n";
        result += "   \"dmxOptions\" : ";
        result += "" + Options.ToString();
        result += ",\r\n";
        result += "   \"fixtureType\" : ";
        result += "" + FixtureType.ToString();
        result += "\r\n";
        result += "}";

        return result;
    }
}
