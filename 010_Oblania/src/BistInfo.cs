/// <summary>
/// Holds a BIST count, an image end value, a trim byte and a nested I2cEndpoint, and converts them
/// to and from a flat byte layout. WriteTo and ReadFrom visit the fields in the same order: two
/// 16-bit values, one byte, then the endpoint. Each step passes the returned offset into the next
/// call and hands the final offset back. GetSize adds up the same layout so ToBytes can allocate an
/// exact buffer. Parse and ParseAt build a default instance, and ReadFrom then fills its endpoint
/// in place.
/// </summary>
public class BistInfo
{
    private ushort numBists;
    private ushort imageEnd;
    private byte trimSetting;
    private I2cEndpoint i2cEndpoint;
    public ushort NumBists
    {
        get { return numBists; }
        set { numBists = value; }
    }
    public ushort ImageEnd
    {
        get { return imageEnd; }
        set { imageEnd = value; }
    }
    public byte TrimSetting
    {
        get { return trimSetting; }
        set { trimSetting = value; }
    }
    public I2cEndpoint I2cEndpoint
    {
        get { return i2cEndpoint; }
        set { i2cEndpoint = value; }
    }

    public BistInfo()
    {
        // ReadFrom, WriteTo and GetSize all call into the existing endpoint instead of creating
        // one, so it must be non-null before any of them runs.
        i2cEndpoint = new I2cEndpoint();
    }

    public BistInfo(ushort numBistsValue, ushort imageEndValue, byte trimSettingValue, I2cEndpoint i2cEndpointValue)
    {
        numBists = numBistsValue;
        imageEnd = imageEndValue;
        trimSetting = trimSettingValue;
        i2cEndpoint = i2cEndpointValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, NumBists);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, ImageEnd);
        offset = PrimitiveCodec.WriteByte(buffer, offset, TrimSetting);
        // The endpoint writes its own bytes and returns the offset after them, so its size never
        // has to be known here.
        offset = I2cEndpoint.WriteTo(buffer, offset);

        return offset;
    }

    public static BistInfo Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static BistInfo ParseAt(byte[] buffer, int offset)
    {
        // ParseAt returns only the object, so a caller that needs the offset after the record
        // should call ReadFrom directly.
        BistInfo result = new BistInfo();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out numBists);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out imageEnd);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out trimSetting);
        offset = I2cEndpoint.ReadFrom(buffer, offset);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        // Example: the fixed part is 2 + 2 + 1 = 5 bytes, and the total is 5 plus whatever the
        // endpoint reports.
        size += 2;
        size += 2;
        size += 1;
        size += I2cEndpoint.GetSize();

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "num_bists: ";
        text += "0x" + NumBists.ToString("x4");
        text += ", ";
        text += "image_end: ";
        text += "0x" + ImageEnd.ToString("x4");
        text += ", ";
        text += "trim_setting: ";
        text += "0x" + TrimSetting.ToString("x2");
        text += ", ";
        text += "i2c_endpoint: ";
        text += I2cEndpoint.ToString();
        text += "}\n";
        return text;
    }
}
