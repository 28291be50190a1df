/// <summary>
/// Carries three enum settings (bit size, options and fixture type) and converts them to and from
/// bytes through EnumCodec, using a write, read and size helper for each field. WriteTo, ReadFrom
/// and GetSize visit the fields in the same order, so a buffer written by WriteTo is read back by
/// ReadFrom at the same offsets. The byte length is whatever EnumCodec reports for the current
/// values. ParseAt builds a default instance and overwrites all three fields from the buffer.
/// </summary>
public class DmxFixtureConfig2
{
    private EnumCodec.DmxBitSize bitSize;
    private EnumCodec.DmxOptions options;
    private EnumCodec.DmxFixtureType fixtureType;
    public EnumCodec.DmxBitSize BitSize
    {
        get { return bitSize; }
        set { bitSize = value; }
    }
    public EnumCodec.DmxOptions Options
    {
        get { return options; }
        set { options = value; }
    }
    public EnumCodec.DmxFixtureType FixtureType
    {
        get { return fixtureType; }
        set { fixtureType = value; }
    }

    /// <summary>
    /// Leaves all three enums at their zero value; ReadFrom overwrites each of them, so ParseAt
    /// needs nothing more.
    /// </summary>
    public DmxFixtureConfig2()
    { }

    public DmxFixtureConfig2(EnumCodec.DmxBitSize bitSizeValue, EnumCodec.DmxOptions optionsValue, EnumCodec.DmxFixtureType fixtureTypeValue)
    {
        bitSize = bitSizeValue;
        options = optionsValue;
        fixtureType = fixtureTypeValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteDmxBitSize(buffer, offset, BitSize);
        offset = EnumCodec.WriteDmxOptions(buffer, offset, Options);
        offset = EnumCodec.WriteDmxFixtureType(buffer, offset, FixtureType);

        return offset;
    }

    public static DmxFixtureConfig2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static DmxFixtureConfig2 ParseAt(byte[] buffer, int offset)
    {
        DmxFixtureConfig2 result = new DmxFixtureConfig2();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadDmxBitSize(buffer, offset, out bitSize);
        offset = EnumCodec.ReadDmxOptions(buffer, offset, out options);
        offset = EnumCodec.ReadDmxFixtureType(buffer, offset, out fixtureType);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        // Sizes are asked of EnumCodec with the current values, so calling GetSize before ReadFrom
        // reflects the values held at that moment.
        size += EnumCodec.GetDmxBitSizeSize(BitSize);
        size += EnumCodec.GetDmxOptionsSize(Options);
        size += EnumCodec.GetDmxFixtureTypeSize(FixtureType);

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "dmx_bit_size: ";
        // Enum names come from the enum's ToString, so a numeric value with no defined name prints
        // as its number.
        text += BitSize.ToString();
        text += ", ";
        text += "options: ";
        text += Options.ToString();
        text += ", ";
        text += "dmx_fixture_type: ";
        text += FixtureType.ToString();
        text += "}\n";
        return text;
    }
}
