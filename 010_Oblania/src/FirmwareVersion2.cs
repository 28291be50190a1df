/// <summary>
/// Encodes a firmware version as three 16-bit numbers (major, minor, patch) followed by an 11-byte
/// build field, giving a fixed 17-byte record. HardwareDescriptor embeds it and calls Write, Read
/// and GetSize with its own running offset. All three methods share one field order, which is the
/// wire layout.
/// </summary>
public class FirmwareVersion2
{
    public const uint BuildLength = 11;
    
    private ushort major;
    private ushort minor;
    private ushort patch;
    private byte[] build;
    
    
    public ushort Major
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
    
    
    public ushort Minor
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
    
    
    public ushort Patch
    {
        get
        {
            return this.patch;
        }
        set
        {
            this.patch = value;
        }
    }
    

    public byte[] Build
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
    

    public FirmwareVersion2()
    {
        // The default build array is exactly 11 bytes, the count every loop below expects; Read
        // fills it in place.
        this.build = new byte[11];
    }


    /// <summary>
    /// The build array is stored without copying. Write and ToString index its first 11 entries, so
    /// it must hold at least that many.
    /// </summary>
    public FirmwareVersion2(ushort major, ushort minor, ushort patch, byte[] build)
    {
        this.major = major;
        this.minor = minor;
        this.patch = patch;
        this.build = build;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Major);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Minor);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Patch);

        // All 11 build bytes are always written with no length prefix, so unused positions are
        // still emitted from the array.
        for (int i = 0; i < 11; i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.Build[i]);
        }

        return offset;
    }

    
    public static FirmwareVersion2 Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static FirmwareVersion2 Parse(byte[] data, int offset)
    {
        FirmwareVersion2 instance = new FirmwareVersion2();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.major);
        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.minor);
        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.patch);

        // Reads exactly 11 bytes after patch into the existing build array.
        for (int i = 0; i < 11; i++)
        {
            offset = PrimitiveCodec.ReadByte(data, offset, out this.build[i]);
        }

        return offset;
    }

    
    public int GetSize()
    {
        int length = 0;
        length += 2; // major
        length += 2; // minor
        length += 2; // patch
        // Total: 2 + 2 + 2 + 11 = 17 bytes, whatever the field values.
        length += (11 * sizeof(byte));

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "major: ";
        // Each 16-bit field prints as four hex digits; for example, a major of 3 shows as 0x0003.
        text += "0x" + this.Major.ToString("x4");
        text += ", ";
        text += "minor: ";
        text += "0x" + this.Minor.ToString("x4");
        text += ", ";
        text += "patch: ";
        text += "0x" + this.Patch.ToString("x4");
        text += ", ";
        text += "build: ";
        string separator = "[";
        for (int i = 0; i < 11; i++)
        {
            text += separator;
            text += "0x" + this.Build[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
