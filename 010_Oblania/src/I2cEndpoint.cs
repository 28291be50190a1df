/// <summary>
/// Describes a device target as an enum device type plus one subchannel byte, serialized in that
/// order. The enum goes through EnumCodec and the byte through PrimitiveCodec, each returning the
/// offset after its field. That lets BistInfo embed this record and continue writing right after
/// it.
/// </summary>
public class I2cEndpoint
{
    private EnumCodec.TI2CDeviceType deviceType;
    private byte subchannel;
    public EnumCodec.TI2CDeviceType DeviceType
    {
        get { return deviceType; }
        set { deviceType = value; }
    }
    public byte Subchannel
    {
        get { return subchannel; }
        set { subchannel = value; }
    }

    /// <summary>
    /// Leaves the device type at its zero value and the subchannel at 0 until ReadFrom or the
    /// setters change them.
    /// </summary>
    public I2cEndpoint()
    { }

    public I2cEndpoint(EnumCodec.TI2CDeviceType deviceTypeValue, byte subchannelValue)
    {
        deviceType = deviceTypeValue;
        subchannel = subchannelValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteI2cDeviceType(buffer, offset, DeviceType);
        offset = PrimitiveCodec.WriteByte(buffer, offset, Subchannel);

        return offset;
    }

    public static I2cEndpoint Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static I2cEndpoint ParseAt(byte[] buffer, int offset)
    {
        I2cEndpoint result = new I2cEndpoint();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadI2cDeviceType(buffer, offset, out deviceType);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out subchannel);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        // The total is the device type's encoded size plus 1 for the subchannel. The size is taken
        // for the current value, so ask for it after the fields are set.
        size += EnumCodec.GetI2cDeviceTypeSize(DeviceType);
        size += 1;
        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "device_type: ";
        text += DeviceType.ToString();
        text += ", ";
        text += "subchannel: ";
        text += "0x" + Subchannel.ToString("x2");
        text += "}\n";
        return text;
    }
}
