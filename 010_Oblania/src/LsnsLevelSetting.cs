/// <summary>
/// Wraps a single unsigned 32-bit level and encodes it as one four-byte field through
/// PrimitiveCodec, with the same ToBytes, FromBytes and Deserialize round trip as the other
/// records.
/// </summary>
public class LsnsLevelSetting : IGroupCodec
{
    private uint _lsns_level;

    public uint Level
    {
        get
        {
            return _lsns_level;
        }
        set
        {
            _lsns_level = value;
        }
    }

    public LsnsLevelSetting()
    {
    }

    public LsnsLevelSetting(uint lsns_level)
    {
        this._lsns_level = lsns_level;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        // The whole record is this one field, so the offset returned marks the end of the record.
        offset = PrimitiveCodec.WriteUInt32(buf, offset, Level);
        return offset;
    }

    public static LsnsLevelSetting FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static LsnsLevelSetting FromBytesAt(byte[] buf, int offset)
    {
        LsnsLevelSetting result = new LsnsLevelSetting();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        offset = PrimitiveCodec.ReadUInt32(buf, offset, out _lsns_level);
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        // Four bytes for the level, whatever its value.
        length += 4;
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "lsns_level: ";
        // x8 pads to eight hex digits, so a level of 255 prints as 0x000000ff.
        str += "0x" + Level.ToString("x8");
        str += "}\n";
        return str;
    }
}
