public partial class SupportedDevice
{
    /// <summary>
    /// The device type's wire form and width come from EnumCodec; only the build configuration is a
    /// plain byte.
    /// </summary>
    private EnumCodec.DeviceType deviceType;
    private byte buildConfig;
    
    
    public EnumCodec.DeviceType DeviceType
    {
        get
        {
            return this.deviceType;
        }
        set
        {
            this.deviceType = value;
        }
    }
    
    
    public byte BuildConfig
    {
        get
        {
            return this.buildConfig;
        }
        set
        {
            this.buildConfig = value;
        }
    }
    

    /// <summary>
    /// Fields stay at their defaults; HardwareDescriptor creates 50 of these up front and later
    /// fills them through Read.
    /// </summary>
    public SupportedDevice()
    {
    }


    public SupportedDevice(EnumCodec.DeviceType deviceType, byte buildConfig)
    {
        this.deviceType = deviceType;
        this.buildConfig = buildConfig;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        // The type is written before the build byte, the order Read expects.
        offset = EnumCodec.WriteDeviceType(buffer, offset, this.DeviceType);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.BuildConfig);

        return offset;
    }

    
    public static SupportedDevice Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static SupportedDevice Parse(byte[] data, int offset)
    {
        SupportedDevice instance = new SupportedDevice();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        // Returns the offset just past the build byte, so HardwareDescriptor can chain device
        // records back to back.
        offset = EnumCodec.ReadDeviceType(data, offset, out this.deviceType);
        offset = PrimitiveCodec.ReadByte(data, offset, out this.buildConfig);

        return offset;
    }

    
    public int GetSize()
    {
        int length = 0;
        // The size varies only with what EnumCodec reports for this device type, plus one byte; a
        // one-byte type makes a 2-byte record.
        length += EnumCodec.GetDeviceTypeSize(this.DeviceType); // deviceType
        length += 1; // build_config

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "deviceType: ";
        text += this.DeviceType.ToString();
        text += ", ";
        text += "build_config: ";
        text += "0x" + this.BuildConfig.ToString("x2");
        // Ends with a newline, so in HardwareDescriptor's list each device entry breaks the line
        // before the next separator.
        text += "}\n";
        return text;
    }
}
