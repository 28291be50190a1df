/*
 * Describes a hardware target as, in order, a type, a counted list of supported devices, a
 * firmware version, a 32-bit hash and a 16-bit magic number. Write, Read and GetSize walk this
 * same sequence and hand nested records to SupportedDevice and FirmwareVersion2 with a running
 * offset. The device list is a count byte followed by at most 50 device records, so the encoded
 * size varies with the count and with EnumCodec's enum widths. Parse relies on the default
 * constructor having allocated every nested object, because Read fills them in place.
 */
using System;

public partial class HardwareDescriptor
{
    public const uint MaxSupportedDevices = 50;
    
    private EnumCodec.HardwareType hardwareType;
    private byte supportedDeviceCount;
    /// <summary>
    /// The default constructor gives this array room for 50 entries. Only the first
    /// SupportedDeviceCount of them, capped at 50, take part in encoding.
    /// </summary>
    private SupportedDevice[] supportedDevices;
    private FirmwareVersion2 version;
    private uint hash;
    private ushort magicNumber;
    
    
    public EnumCodec.HardwareType HardwareType
    {
        get
        {
            return this.hardwareType;
        }
        set
        {
            this.hardwareType = value;
        }
    }
    
    
    public byte SupportedDeviceCount
    {
        get
        {
            return this.supportedDeviceCount;
        }
        set
        {
            this.supportedDeviceCount = value;
        }
    }
    

    public SupportedDevice[] SupportedDevices
    {
        get
        {
            return this.supportedDevices;
        }
        set
        {
            this.supportedDevices = value;
        }
    }
    

    public FirmwareVersion2 Version
    {
        get
        {
            return this.version;
        }
        set
        {
            this.version = value;
        }
    }


    public uint Hash
    {
        get
        {
            return this.hash;
        }
        set
        {
            this.hash = value;
        }
    }


    public ushort MagicNumber
    {
        get
        {
            return this.magicNumber;
        }
        set
        {
            this.magicNumber = value;
        }
    }

    public HardwareDescriptor()
    {
        // Allocating all 50 devices and the version up front lets Read call Read on each element
        // without creating objects, so a fresh instance can parse any count up to 50.
        this.supportedDevices = new SupportedDevice[50];
        this.version = new FirmwareVersion2();
        for (int i = 0; i < this.SupportedDevices.Length; i++)
        {
            this.SupportedDevices[i] = new SupportedDevice();
        }
    }


    /// <summary>
    /// Arguments are stored as given. Write and GetSize touch Version and the first min(count, 50)
    /// device entries, so those must be non-null.
    /// </summary>
    public HardwareDescriptor(EnumCodec.HardwareType hardwareType, byte supportedDeviceCount, SupportedDevice[] supportedDevices,
            FirmwareVersion2 version, uint hash, ushort magicNumber)
    {
        this.hardwareType = hardwareType;
        this.supportedDeviceCount = supportedDeviceCount;
        this.supportedDevices = supportedDevices;
        this.version = version;
        this.hash = hash;
        this.magicNumber = magicNumber;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        offset = EnumCodec.WriteHardwareType(buffer, offset, this.HardwareType);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.SupportedDeviceCount);
        // The count byte is written unchanged, but at most 50 devices follow it. Read applies the
        // same cap, so a count of 60 still round-trips with 50 records.
        for (int i = 0; (i < this.SupportedDeviceCount) && (i < 50); i++)
        {
            offset = this.SupportedDevices[i].Write(buffer, offset);
        }
        // The version, hash and magic number come after the device list, so their offsets shift
        // with the count and sit at no fixed position.
        offset = this.Version.Write(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.Hash);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.MagicNumber);

        return offset;
    }

    
    public static HardwareDescriptor Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static HardwareDescriptor Parse(byte[] data, int offset)
    {
        HardwareDescriptor instance = new HardwareDescriptor();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        offset = EnumCodec.ReadHardwareType(data, offset, out this.hardwareType);
        offset = PrimitiveCodec.ReadByte(data, offset, out this.supportedDeviceCount);
        for (int i = 0; (i < this.SupportedDeviceCount) && (i < 50); i++)
        {
            // Each device is read into an existing element, so an array supplied through the full
            // constructor must already hold objects at these indexes.
            offset = this.SupportedDevices[i].Read(data, offset);
        }
        offset = this.Version.Read(data, offset);
        offset = PrimitiveCodec.ReadUInt32(data, offset, out this.hash);
        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.magicNumber);

        return offset;
    }

    
    public int GetSize()
    {
        int length = 0;
        length += EnumCodec.GetHardwareTypeSize(this.HardwareType); // hardwareType
        length += 1; // supportedDeviceCount
        // Example: three devices give typeSize + 1 + 3 × (deviceTypeSize + 1) + 17 + 4 + 2, where
        // 17 is the FirmwareVersion2 record.
        for (int i = 0; (i < this.SupportedDeviceCount) && (i < 50); i++)
        {
            length += this.SupportedDevices[i].GetSize();
        }
        length += this.Version.GetSize();
        length += 4; // hash
        length += 2; // magicNumber

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "hardwareType: ";
        text += this.HardwareType.ToString();
        text += ", ";
        text += "supportedDeviceCount: ";
        text += "0x" + this.SupportedDeviceCount.ToString("x2");
        text += ", ";
        text += "supportedDevices: ";
        string separator = "[";
        // Like Write, this loop is capped at 50, so a count above 50 stays within the array.
        for (int i = 0; (i < this.SupportedDeviceCount) && (i < 50); i++)
        {
            text += separator;
            text += SupportedDevices[i].ToString();
            separator = ", ";
        }
        text += "]";
        text += ", ";
        text += "version: ";
        text += Version.ToString();
        text += ", ";
        text += "hash: ";
        text += "0x" + this.Hash.ToString("x8");
        text += ", ";
        text += "magicNumber: ";
        text += "0x" + this.MagicNumber.ToString("x4");
        text += "}\n";
        return text;
    }
}
