/// <summary>
/// Carries a hardware version (major, minor, build) plus an operating mode. It encodes them as
/// three single bytes followed by the mode in the form EnumCodec writes. Write, Read and GetSize
/// walk the fields in the same order, and that order is the byte layout, so changing one method
/// without the others breaks round-tripping. Parse builds a default instance and fills it through
/// Read.
/// </summary>
public class DeviceHardwareVersion
{
    private byte major;
    private byte minor;
    private byte build;
    private EnumCodec.K3150HardwareVersion operatingMode;
    
    
    public byte Major
    {
        get
        {
            return this.major;
        }
        set
        {
            this.major = value;
        }
    }
    
    
    public byte Minor
    {
        get
        {
            return this.minor;
        }
        set
        {
            this.minor = value;
        }
    }
    
    
    public byte Build
    {
        get
        {
            return this.build;
        }
        set
        {
            this.build = value;
        }
    }
    
    
    public EnumCodec.K3150HardwareVersion OperatingMode
    {
        get
        {
            return this.operatingMode;
        }
        set
        {
            this.operatingMode = value;
        }
    }
    

    public DeviceHardwareVersion()
    {
    }


    public DeviceHardwareVersion(byte major, byte minor, byte build, EnumCodec.K3150HardwareVersion operatingMode)
    {
        this.major = major;
        this.minor = minor;
        this.build = build;
        this.operatingMode = operatingMode;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Major);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Minor);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Build);
        // The mode's encoding and width are decided by EnumCodec, so the total size of this record
        // depends on that helper rather than on a constant here.
        offset = EnumCodec.WriteK3150HardwareVersion(buffer, offset, this.OperatingMode);

        return offset;
    }

    
    public static DeviceHardwareVersion Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static DeviceHardwareVersion Parse(byte[] data, int offset)
    {
        DeviceHardwareVersion instance = new DeviceHardwareVersion();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        // Fields are read straight into the backing fields in the order Write produced them; the
        // returned offset points just past the mode.
        offset = PrimitiveCodec.ReadByte(data, offset, out this.major);
        offset = PrimitiveCodec.ReadByte(data, offset, out this.minor);
        offset = PrimitiveCodec.ReadByte(data, offset, out this.build);
        offset = EnumCodec.ReadK3150HardwareVersion(data, offset, out this.operatingMode);

        return offset;
    }

    
    public int GetSize()
    {
        int length = 0;
        length += 1; // major
        length += 1; // minor
        length += 1; // build
        // For example, if EnumCodec reports a one-byte mode, the record totals 1 + 1 + 1 + 1 = 4
        // bytes.
        length += EnumCodec.GetK3150HardwareVersionSize(this.OperatingMode); // operating_mode

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "major: ";
        text += "0x" + this.Major.ToString("x2");
        text += ", ";
        text += "minor: ";
        text += "0x" + this.Minor.ToString("x2");
        text += ", ";
        text += "build: ";
        text += "0x" + this.Build.ToString("x2");
        text += ", ";
        text += "operating_mode: ";
        // The mode is shown by its enum name rather than in hex, unlike the three numeric fields.
        text += this.OperatingMode.ToString();
        text += "}\n";
        return text;
    }
}
