/*
 * Converts message structures to and from byte arrays, with each object reading and writing its
 * own fields at a running offset. The types share one pattern, under lower- or upper-case method
 * names. A length method reports the encoded size, and ToBytes allocates exactly that much and
 * serializes into it. Serialize writes the fields in a fixed order and returns the next offset,
 * and FromBytes builds a default instance that deserialize fills in the same order. Variable parts
 * are a count followed by at most a fixed number of entries, and nested types pass the offset
 * down, so XmlDataPacket, XmlSubtree and DataBlock2 encode into one buffer.
 */
using System;

public partial class TargetInfo : SerializableBase
{
    /// <summary>
    /// Plain backing fields are kept because deserialize() passes them as out arguments, which
    /// properties cannot be.
    /// </summary>
    private byte targetHwType;
    private byte buildConfig;
    private EnumCodec.DeviceType deviceType;

    public byte TargetHwType { get { return targetHwType; } set { targetHwType = value; } }
    public byte BuildConfig { get { return buildConfig; } set { buildConfig = value; } }
    public EnumCodec.DeviceType DeviceType { get { return deviceType; } set { deviceType = value; } }

    /// <summary>
    /// Leaves every field at zero. FromBytes() relies on this constructor and then overwrites all
    /// three fields.
    /// </summary>
    public TargetInfo()
    {
    }

    public TargetInfo(
        byte target_hw_type,
        byte build_config,
        EnumCodec.DeviceType deviceType)
    {
        TargetHwType = target_hw_type;
        BuildConfig = build_config;
        DeviceType = deviceType;
    }

    /// <summary>
    /// Sizes the buffer from serialLength() before writing, so the array length always matches the
    /// number of bytes serialize() emits.
    /// </summary>
    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    /// <summary>
    /// Writes the fields in wire order (hardware type, build config, device type) and returns the
    /// offset just past the last byte, so calls can be chained into one buffer.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, TargetHwType);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, BuildConfig);
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, DeviceType);
        return _cgen_offset;
    }

    /// <summary>
    /// Starts reading at offset 0 and discards the end offset that deserialize() returns. Callers
    /// who need to know where the next structure begins should call deserialize() directly.
    /// </summary>
    public static TargetInfo FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    /// <summary>
    /// The source must hold the full encoding from _cgen_offset onward. This method only creates
    /// the instance and hands the array and offset to deserialize().
    /// </summary>
    public static TargetInfo FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new TargetInfo();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    /// <summary>
    /// Reads the fields in the same order serialize() writes them; changing either order alone
    /// breaks round-tripping.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out targetHwType);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out buildConfig);
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out deviceType);
        return _cgen_offset;
    }

    /// <summary>
    /// The device type's width comes from EnumCodec and is not assumed to be one byte, so the total
    /// is 2 plus whatever that encoding needs.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(byte);
        result += sizeof(byte);
        // The current DeviceType value is passed in, so the size can depend on which value is
        // held. Set DeviceType before calling ToBytes(), which sizes its buffer from this result.
        result += EnumCodec.GetDeviceTypeSize(DeviceType);
        return result;
    }

    /// <summary>
    /// Bytes print as 0x plus two lowercase hex digits, so 10 becomes 0x0a. The string ends with a
    /// newline, so a container that embeds this text gets a line break inside its braces.
    /// </summary>
    public override string ToString()
    {
        var result = "{";
        result += "target_hw_type: "; result += "0x" + TargetHwType.ToString("x2");
        result += ", ";
        result += "build_config: "; result += "0x" + BuildConfig.ToString("x2");
        result += ", ";
        result += "deviceType: "; result += DeviceType.ToString();
        result += "}\n";
        return result;
    }
}

public partial class VersionRange : SerializableBase
{
    /// <summary>
    /// On the wire the maximum comes first and the minimum second.
    /// </summary>
    private FirmwareVersion2 maxVersion;
    private FirmwareVersion2 minVersion;

    public FirmwareVersion2 MaxVersion { get { return maxVersion; } set { maxVersion = value; } }
    public FirmwareVersion2 MinVersion { get { return minVersion; } set { minVersion = value; } }

    /// <summary>
    /// Both versions are created here because deserialize() reads into the existing instances
    /// rather than replacing them.
    /// </summary>
    public VersionRange()
    {
    MaxVersion = new FirmwareVersion2();
    MinVersion = new FirmwareVersion2();
    }

    /// <summary>
    /// Stores the given instances by reference; serialize() and serialLength() call into them, so
    /// neither may be null.
    /// </summary>
    public VersionRange(
        FirmwareVersion2 maxVersion,
        FirmwareVersion2 minVersion)
    {
        MaxVersion = maxVersion;
        MinVersion = minVersion;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Each version writes itself and returns the next offset, so the minimum's bytes start
        // exactly where the maximum's end.
        _cgen_offset = MaxVersion.Write(_cgen_dest, _cgen_offset);
        _cgen_offset = MinVersion.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static VersionRange FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static VersionRange FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new VersionRange();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Order must stay max then min to match serialize().
        _cgen_offset = MaxVersion.Read(_cgen_src, _cgen_offset);
        _cgen_offset = MinVersion.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        var result = 0;
        // Both sizes come from the current instances, so the total matches whatever serialize()
        // will emit for them.
        result += MaxVersion.GetSize();
        result += MinVersion.GetSize();
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "maxVersion: "; result += MaxVersion.ToString();
        result += ", ";
        result += "minVersion: "; result += MinVersion.ToString();
        result += "}\n";
        return result;
    }
}

public partial class BootloaderInfo : SerializableBase
{
    private FirmwareVersion2 bootloaderVersion;

    public FirmwareVersion2 BootloaderVersion { get { return bootloaderVersion; } set { bootloaderVersion = value; } }

    /// <summary>
    /// The version object must exist before deserialize(), which fills it in place.
    /// </summary>
    public BootloaderInfo()
    {
    BootloaderVersion = new FirmwareVersion2();
    }

    public BootloaderInfo(
        FirmwareVersion2 bootloaderVersion)
    {
        // Keeps the caller's instance, so later changes to it show up in the next serialize()
        // call. serialize() calls into it, so it must not be null.
        BootloaderVersion = bootloaderVersion;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    /// <summary>
    /// The encoding is exactly the bootloader version's own encoding, with no length or tag added.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BootloaderVersion.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static BootloaderInfo FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static BootloaderInfo FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new BootloaderInfo();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BootloaderVersion.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        var result = 0;
        result += BootloaderVersion.GetSize();
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "bootloaderVersion: "; result += BootloaderVersion.ToString();
        result += "}\n";
        return result;
    }
}

public partial class ApplicationStatus : SerializableBase
{
    /// <summary>
    /// These are stored as raw bytes rather than bools, so any value from 0 to 255 round-trips
    /// unchanged.
    /// </summary>
    private byte isRunning;
    private byte imageIsValid;
    private byte completedLinears;

    public byte IsRunning { get { return isRunning; } set { isRunning = value; } }
    public byte ImageIsValid { get { return imageIsValid; } set { imageIsValid = value; } }
    public byte CompletedLinears { get { return completedLinears; } set { completedLinears = value; } }

    public ApplicationStatus()
    {
    }

    public ApplicationStatus(
        byte isRunning,
        byte imageIsValid,
        byte completedLinears)
    {
        IsRunning = isRunning;
        ImageIsValid = imageIsValid;
        CompletedLinears = completedLinears;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, IsRunning);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ImageIsValid);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, CompletedLinears);
        return _cgen_offset;
    }

    public static ApplicationStatus FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static ApplicationStatus FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new ApplicationStatus();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    /// <summary>
    /// Reads three single bytes in serialize() order and returns the starting offset plus 3.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out isRunning);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out imageIsValid);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out completedLinears);
        return _cgen_offset;
    }

    /// <summary>
    /// The result is always 3, whatever the field values are.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(byte);
        result += sizeof(byte);
        result += sizeof(byte);
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "isRunning: "; result += "0x" + IsRunning.ToString("x2");
        result += ", ";
        result += "imageIsValid: "; result += "0x" + ImageIsValid.ToString("x2");
        result += ", ";
        result += "completedLinears: "; result += "0x" + CompletedLinears.ToString("x2");
        result += "}\n";
        return result;
    }
}

public partial class MissingPacketList : SerializableBase
{
    /// <summary>
    /// Only serialLength() uses this constant. The loops and the constructor use the literal 32, so
    /// a change to the cap must be made in all of them together.
    /// </summary>
    public const uint MaxMissingCount = 32;
    /// <summary>
    /// The count is a ushort and may exceed 32, but only the first 32 entries are ever encoded or
    /// decoded.
    /// </summary>
    private ushort missingCount;
    private ushort[] missingPackets;

    public ushort MissingCount { get { return missingCount; } set { missingCount = value; } }
    public ushort[] MissingPackets { get { return missingPackets; } set { missingPackets = value; } }

    /// <summary>
    /// The 32-entry array is allocated up front because deserialize() writes into it by index.
    /// </summary>
    public MissingPacketList()
    {
    MissingPackets = new ushort[32];
    }

    /// <summary>
    /// The array is kept by reference and must hold at least min(num, 32) entries before
    /// serialize() is called.
    /// </summary>
    public MissingPacketList(
        ushort num,
        ushort[] missing)
    {
        MissingCount = num;
        MissingPackets = missing;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The count is written unchanged, but at most 32 entries follow it, matching the cap in
        // deserialize() and serialLength().
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, MissingCount);
        // Worked example: a count of 3 emits 2 + 3 × 2 = 8 bytes. A count of 0 emits only the two
        // count bytes.
        for (int i = 0; i < MissingCount && i < 32; i++)
        {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, MissingPackets[i]);
        }
        return _cgen_offset;
    }

    public static MissingPacketList FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static MissingPacketList FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new MissingPacketList();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The decoded count is kept as read, even above 32. A count of 40 reads 32 entries, leaves
        // the offset 66 bytes further on, and MissingCount still reports 40.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out missingCount);
        for (int i = 0; i < MissingCount && i < 32; i++)
        {
        // Each entry is decoded straight into the existing array slot, which is why the default
        // constructor allocates the array.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out MissingPackets[i]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Two bytes for the count plus two per entry, capped at 32 entries; e.g. count 5 gives 12
    /// bytes, count 40 gives 2 + 64 = 66.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(ushort);
        // Math.Min of a ushort and a uint resolves to the uint overload, so the result is cast
        // back to int. It is at most 32 × 2 = 64.
        result += (int)Math.Min(MissingCount, MaxMissingCount) * sizeof(ushort);
        return result;
    }

    /// <summary>
    /// The count prints as four hex digits. The separator starts as the opening bracket and becomes
    /// a comma after the first entry, so a count of 2 prints as [0x0001, 0x0002].
    /// </summary>
    public override string ToString()
    {
        var result = "{";
        result += "num: "; result += "0x" + MissingCount.ToString("x4");
        result += ", ";
        result += "missing: ";
        string separator = "[";
        for (int i = 0; i < MissingCount; i++)
        {
            result += separator;
            result += "0x" + MissingPackets[i].ToString("x4");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}

public partial class ChannelValues : SerializableBase
{
    /// <summary>
    /// serialLength() uses both constants, while the constructor and loops use the literal 32. All
    /// of them must stay equal for the size to match the bytes written.
    /// </summary>
    public const uint MaxChannels = 32;
    public const uint MaxValues = 32;
    /// <summary>
    /// The length is a single byte, so it can range up to 255 and is capped at 32 only when entries
    /// are iterated.
    /// </summary>
    private byte length;
    private ushort[] channels;
    private byte[] values;

    public byte Length { get { return length; } set { length = value; } }
    public ushort[] Channels { get { return channels; } set { channels = value; } }
    public byte[] Values { get { return values; } set { values = value; } }

    /// <summary>
    /// Both arrays are allocated at their 32-entry maximum because deserialize() fills them in
    /// place.
    /// </summary>
    public ChannelValues()
    {
    Channels = new ushort[32];
    Values = new byte[32];
    }

    /// <summary>
    /// Both arrays are kept by reference and must each hold at least min(length,32) entries.
    /// </summary>
    public ChannelValues(
        byte length,
        ushort[] channels,
        byte[] values)
    {
        Length = length;
        Channels = channels;
        Values = values;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        // All channels are written before any value; the receiver pairs Channels[i] with Values[i]
        // by position.
        for (int i = 0; i < Length && i < 32; i++)
        {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channels[i]);
        }
        // This loop starts only after every channel has been written, and it uses the same bound,
        // so both blocks hold the same number of entries.
        for (int j = 0; j < Length && j < 32; j++)
        {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Values[j]);
        }
        return _cgen_offset;
    }

    public static ChannelValues FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static ChannelValues FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new ChannelValues();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads the length, then the whole channel block, then the whole value block, mirroring
        // serialize(). A length above 32 still reads exactly 32 of each.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out length);
        for (int i = 0; i < Length && i < 32; i++)
        {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out Channels[i]);
        }
        for (int j = 0; j < Length && j < 32; j++)
        {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out Values[j]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// One length byte, two bytes per channel and one per value, each capped at 32; e.g. length 3
    /// gives 1 + 6 + 3 = 10 bytes, length 40 gives 1 + 64 + 32 = 97.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(byte);
        // With channels at two bytes and values at one, each counted entry adds 3 bytes, up to 96.
        result += (int)Math.Min(Length, MaxChannels) * sizeof(ushort);
        result += (int)Math.Min(Length, MaxValues) * sizeof(byte);
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "length: "; result += "0x" + Length.ToString("x2");
        result += ", ";
        result += "channels: ";
        string channelSeparator = "[";
        for (int i = 0; i < Length; i++)
        {
            result += channelSeparator;
            result += "0x" + Channels[i].ToString("x4");
            channelSeparator = ", ";
        }
        result += "]";
        result += ", ";
        result += "values: ";
        string valueSeparator = "[";
        for (int i = 0; i < Length; i++)
        {
            result += valueSeparator;
            result += "0x" + Values[i].ToString("x2");
            valueSeparator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
public partial class NameField
{
    /// <summary>
    /// SerialLength() reads this constant, while the loops and the constructor use the literal 16.
    /// All of them must change together.
    /// </summary>
    public const uint MaxNameLength = 16;
    private byte nameLength;
    private byte[] nameBytes;

    public byte NameLength { get { return nameLength; } set { nameLength = value; } }
    public byte[] NameBytes { get { return nameBytes; } set { nameBytes = value; } }

    /// <summary>
    /// The 16-byte buffer must exist before Deserialize(), which writes into it by index.
    /// </summary>
    public NameField()
    {
    NameBytes = new byte[16];
    }

    /// <summary>
    /// The name array is kept by reference and must hold at least min(length, 16) bytes before
    /// Serialize() is called.
    /// </summary>
    public NameField(
        byte length,
        byte[] name)
    {
        NameLength = length;
        NameBytes = name;
    }

    public byte[] ToBytes()
    {
        var result = new byte[SerialLength()];
        Serialize(result, 0);
        return result;
    }

    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NameLength);
        // Worked example: length 5 writes the length byte and then name bytes 0 to 4, for 6 bytes.
        // Length 20 writes the value 20 but only 16 name bytes.
        for (int i = 0; i < NameLength && i < 16; i++)
        {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NameBytes[i]);
        }
        return _cgen_offset;
    }

    public static NameField FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static NameField FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new NameField();
        result.Deserialize(src, _cgen_offset);
        return result;
    }

    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The length byte is stored as read, so a value above 16 survives decoding even though
        // only 16 name bytes are consumed.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out nameLength);
        for (int i = 0; i < NameLength && i < 16; i++)
        {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out NameBytes[i]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// One length byte plus up to 16 name bytes; e.g. length 5 gives 6 bytes and any length of 16
    /// or more gives 17.
    /// </summary>
    public int SerialLength()
    {
        var result = 0;
        result += sizeof(byte);
        result += (int)Math.Min(NameLength, MaxNameLength) * sizeof(byte);
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "length: "; result += "0x" + NameLength.ToString("x2");
        result += ", ";
        result += "name: ";
        string separator = "[";
        for (int i = 0; i < NameLength; i++)
        {
            result += separator;
            result += "0x" + NameBytes[i].ToString("x2");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
namespace Oblania.Types {
public partial class DataBlock2 : SerializableBase
{
    /// <summary>
    /// serialLength() uses this cap, while the constructor and loops use the literal 192.
    /// </summary>
    public const uint MaxBlockLength = 192;
    /// <summary>
    /// The start position is carried as a plain two-byte field. Nothing in this class uses it for
    /// sizing or loop bounds.
    /// </summary>
    private ushort startByte;
    /// <summary>
    /// The byte count is a ushort and may exceed 192, but at most 192 data bytes are encoded or
    /// decoded.
    /// </summary>
    private ushort numBytes;
    private byte[] data;

    public ushort StartByte { get { return startByte; } set { startByte = value; } }
    public ushort NumBytes { get { return numBytes; } set { numBytes = value; } }
    public byte[] Data { get { return data; } set { data = value; } }

    /// <summary>
    /// The 192-byte buffer is allocated here because deserialize() fills Data in place.
    /// </summary>
    public DataBlock2()
    {
    Data = new byte[192];
    }

    public DataBlock2(
        ushort start_byte,
        ushort num_bytes,
        byte[] data)
    {
        StartByte = start_byte;
        NumBytes = num_bytes;
        Data = data;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, StartByte);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumBytes);
        // The 192 cap must stay equal to MaxBlockLength used in serialLength().
        for (int i = 0; i < NumBytes && i < 192; i++)
        {
        // Worked example: StartByte 0, NumBytes 3 and data 1, 2, 3 emit the two header fields and
        // then three data bytes, for 7 bytes in total.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }

    public static DataBlock2 FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static DataBlock2 FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new DataBlock2();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The header is read as start then count, the same order serialize() writes, before the
        // data loop uses the count.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out startByte);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out numBytes);
        for (int i = 0; i < NumBytes && i < 192; i++)
        {
        // Data bytes are decoded into the preallocated 192-byte array, so a count above 192 reads
        // only 192 and leaves NumBytes as read.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out Data[i]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Four header bytes plus up to 192 data bytes; e.g. NumBytes 192 gives 196.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(ushort);
        result += sizeof(ushort);
        // No sizeof factor is needed because each data entry is exactly one byte.
        result += (int)Math.Min(NumBytes, MaxBlockLength);
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "start_byte: "; result += "0x" + StartByte.ToString("x4");
        result += ", ";
        result += "num_bytes: "; result += "0x" + NumBytes.ToString("x4");
        result += ", ";
        result += "data: ";
        string separator = "[";
        for (int i = 0; i < NumBytes; i++)
        {
            result += separator;
            result += "0x" + Data[i].ToString("x2");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
}
public partial class XmlSubtree : SerializableBase
{
    /// <summary>
    /// The total length is written as its own four-byte field. Nothing in this class checks it
    /// against the block's NumBytes.
    /// </summary>
    private uint totalLength;
    private Oblania.Types.DataBlock2 subtreeBytes;

    public uint TotalLength { get { return totalLength; } set { totalLength = value; } }
    public Oblania.Types.DataBlock2 SubtreeBytes { get { return subtreeBytes; } set { subtreeBytes = value; } }

    /// <summary>
    /// The inner block must exist because deserialize() delegates to it rather than creating a new
    /// one.
    /// </summary>
    public XmlSubtree()
    {
    SubtreeBytes = new Oblania.Types.DataBlock2();
    }

    /// <summary>
    /// The block is kept by reference, and serialize() and serialLength() call into it, so it must
    /// not be null.
    /// </summary>
    public XmlSubtree(
        uint total_length,
        Oblania.Types.DataBlock2 xmlSubtreeBytes)
    {
        TotalLength = total_length;
        SubtreeBytes = xmlSubtreeBytes;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The four-byte total comes first, and the block is written right after it at the returned
        // offset.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, TotalLength);
        _cgen_offset = SubtreeBytes.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static XmlSubtree FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static XmlSubtree FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new XmlSubtree();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out totalLength);
        // The inner block reads from where the length field ended and returns the offset after its
        // data.
        _cgen_offset = SubtreeBytes.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// 4 bytes for the total length plus the block's own size; e.g. a 192-byte block gives 4 + 196
    /// = 200.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(uint);
        // The block's size depends on its NumBytes: a 10-byte block gives 4 + 4 + 10 = 18.
        result += SubtreeBytes.serialLength();
        return result;
    }

    public override string ToString()
    {
        var result = "{";
        result += "total_length: "; result += "0x" + TotalLength.ToString("x8");
        result += ", ";
        result += "xmlSubtreeBytes: "; result += SubtreeBytes.ToString();
        result += "}\n";
        return result;
    }
}

public partial class XmlDataPacket : SerializableBase
{
    /// <summary>
    /// The packet count and packet number lead each packet as two-byte fields, ahead of the nested
    /// subtree.
    /// </summary>
    private ushort totalPackets;
    private ushort packetNum;
    private XmlSubtree subtree;

    public ushort TotalPackets { get { return totalPackets; } set { totalPackets = value; } }
    public ushort PacketNum { get { return packetNum; } set { packetNum = value; } }
    public XmlSubtree Subtree { get { return subtree; } set { subtree = value; } }

    /// <summary>
    /// Creates the nested subtree, which in turn creates its data block, so FromBytes() can fill
    /// the whole chain in place.
    /// </summary>
    public XmlDataPacket()
    {
    Subtree = new XmlSubtree();
    }

    /// <summary>
    /// The subtree is kept by reference, and serialize() and serialLength() call into it, so it
    /// must not be null.
    /// </summary>
    public XmlDataPacket(
        ushort total_packets,
        ushort packet_num,
        XmlSubtree xmlSubtreeData)
    {
        TotalPackets = total_packets;
        PacketNum = packet_num;
        Subtree = xmlSubtreeData;
    }

    public byte[] ToBytes()
    {
        var result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Writes the total count before the packet number. deserialize() reads them back in the
        // same order.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TotalPackets);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, PacketNum);
        _cgen_offset = Subtree.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static XmlDataPacket FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }
    public static XmlDataPacket FromBytes(byte[] src, int _cgen_offset)
    {
        var result = new XmlDataPacket();
        result.deserialize(src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out totalPackets);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out packetNum);
        // The subtree is decoded into the existing instance and advances the offset past its
        // variable-length data.
        _cgen_offset = Subtree.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// 4 header bytes plus the subtree; a full 192-byte chunk gives 4 + 4 + 4 + 192 = 204 bytes.
    /// </summary>
    public int serialLength()
    {
        var result = 0;
        result += sizeof(ushort);
        result += sizeof(ushort);
        // The subtree size already includes its own four-byte length and the block header. An
        // empty block gives 2 + 2 + 4 + 4 = 12.
        result += Subtree.serialLength();
        return result;
    }

    /// <summary>
    /// The nested subtree text, with its own trailing newline, is embedded inside this packet's
    /// braces.
    /// </summary>
    public override string ToString()
    {
        var result = "{";
        result += "total_packets: "; result += "0x" + TotalPackets.ToString("x4");
        result += ", ";
        result += "packet_num: "; result += "0x" + PacketNum.ToString("x4");
        result += ", ";
        result += "xmlSubtreeData: "; result += Subtree.ToString();
        result += "}\n";
        return result;
    }
}
