/// <summary>
/// Combines an in-use flag, a DmxFixtureConfig2 and twelve DmxOffsetEntry slots into one record,
/// serialized in that order. WriteTo, ReadFrom and GetSize each delegate to the nested objects,
/// which report their own offsets and sizes, so the layout of those parts is not spelled out here.
/// The default constructor builds the fixture and every slot up front because ReadFrom fills
/// existing objects in place rather than creating new ones.
/// </summary>
public class DmxChannelMap
{
    public const uint ChannelSlotCount = 12u;
    private byte isInUse;
    private DmxFixtureConfig2 fixtureInfo;
    private DmxOffsetEntry[] offsetInfo;
    public byte IsInUse
    {
        get { return isInUse; }
        set { isInUse = value; }
    }
    public DmxFixtureConfig2 FixtureInfo
    {
        get { return fixtureInfo; }
        set { fixtureInfo = value; }
    }
    public DmxOffsetEntry[] OffsetInfo
    {
        get { return offsetInfo; }
        set { offsetInfo = value; }
    }

    public DmxChannelMap()
    {
        fixtureInfo = new DmxFixtureConfig2();

        // All twelve slots are populated, since WriteTo, ReadFrom, GetSize and ToString index
        // every one of them unconditionally.
        offsetInfo = new DmxOffsetEntry[ChannelSlotCount];
        for (int i = 0; i < OffsetInfo.Length; i++)
        {
            OffsetInfo[i] = new DmxOffsetEntry();
        }
    }

    public DmxChannelMap(byte isInUseValue, DmxFixtureConfig2 fixtureInfoValue, DmxOffsetEntry[] offsetInfoValue)
    {
        isInUse = isInUseValue;
        fixtureInfo = fixtureInfoValue;
        // The supplied array is kept by reference and must hold at least ChannelSlotCount non-null
        // entries for the codec methods to work.
        offsetInfo = offsetInfoValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteByte(buffer, offset, IsInUse);
        offset = FixtureInfo.WriteTo(buffer, offset);
        for (int i = 0; i < ChannelSlotCount; i++)
        {
            offset = OffsetInfo[i].WriteTo(buffer, offset);
        }

        return offset;
    }

    public static DmxChannelMap Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static DmxChannelMap ParseAt(byte[] buffer, int offset)
    {
        DmxChannelMap result = new DmxChannelMap();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out isInUse);
        // The fixture block sits between the flag and the slots; its own ReadFrom decides how many
        // bytes it consumes.
        offset = FixtureInfo.ReadFrom(buffer, offset);
        for (int i = 0; i < ChannelSlotCount; i++)
        {
            offset = OffsetInfo[i].ReadFrom(buffer, offset);
        }

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        size += 1;
        size += FixtureInfo.GetSize();
        // Example: each offset entry is 2 bytes, so the slots add 12 × 2 = 24 and the total is 1 +
        // fixture size + 24.
        for (int i = 0; i < ChannelSlotCount; i++)
        {
            size += OffsetInfo[i].GetSize();
        }

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "isInUse: ";
        text += "0x" + IsInUse.ToString("x2");
        text += ", ";
        text += "fixtureInfo: ";
        text += FixtureInfo.ToString();
        text += ", ";
        text += "offsetInfo: ";
        string separator = "[";
        for (int i = 0; i < ChannelSlotCount; i++)
        {
            text += separator;
            text += OffsetInfo[i].ToString();
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
