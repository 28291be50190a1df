/*
 * Defines binary messages for lamp configuration, light and brightness settings, driver status,
 * and OTP, MTP and XDATA memory reads and writes. Each class writes its fields in a fixed order,
 * through PrimitiveCodec or EnumCodec or by handing off to a nested object, and passes along an
 * offset that every call returns advanced. serialLength sums the same field sizes, which lets
 * ToBytes allocate an exact buffer before serialize fills it. FromBytesAt builds an instance with
 * the default constructor, and deserialize then fills that instance's preallocated arrays and
 * nested objects in place. Lists that carry a count byte are clamped to their array capacity in
 * every loop, so writing, reading, sizing and text output stay aligned.
 */
using System;
using System.Linq;

public class LampConfig : SerializableBase
{
    /// <summary>
    /// Capacity of the lamp state list. The loops and the default constructor use the literal 3
    /// rather than this constant, so a change in capacity has to be made in each of those places.
    /// </summary>
    public const uint MaxLampStates = 3u;
    /// <summary>
    /// Count sent on the wire exactly as stored. It may exceed three, because every loop stops at
    /// the smaller of this count and 3.
    /// </summary>
    private byte __lamp_state_count;
    /// <summary>
    /// Holds up to three lamp states. Only the first LampStateCount entries, capped at three, are
    /// written, read, measured or printed.
    /// </summary>
    private FadeLampCommand[] __lamp_states;
    /// <summary>
    /// A signed byte, so the wire can carry values from -128 to 127. ToString prints it in decimal,
    /// not hex.
    /// </summary>
    private sbyte __delayBroadcasts;
    private ushort __delayTimeMs;

    public byte LampStateCount
    {
        get
        {
            return this.__lamp_state_count;
        }

        set
        {
            this.__lamp_state_count = value;
        }
    }

    public FadeLampCommand[] LampStates
    {
        get
        {
            return this.__lamp_states;
        }

        set
        {
            this.__lamp_states = value;
        }
    }

    public sbyte DelayBroadcasts
    {
        get
        {
            return this.__delayBroadcasts;
        }

        set
        {
            this.__delayBroadcasts = value;
        }
    }

    public ushort DelayTimeMs
    {
        get
        {
            return this.__delayTimeMs;
        }

        set
        {
            this.__delayTimeMs = value;
        }
    }

    /// <summary>
    /// Creates all three FadeLampCommand entries up front, so that deserialize can fill them in
    /// place. FromBytesAt relies on this constructor, because reading never allocates a state
    /// object.
    /// </summary>
    public LampConfig()
    {
        this.__lamp_states = new FadeLampCommand[3];
        for (int i = 0; i < this.LampStates.Length; i++)
        {
            this.LampStates[i] = new FadeLampCommand();
        }
    }

    /// <summary>
    /// Stores the array reference as given, without copying it. serialize and serialLength index
    /// entries 0 up to min(lampStateCount, 3) - 1, so the array must hold at least that many
    /// non-null entries.
    /// </summary>
    public LampConfig(byte lampStateCount, FadeLampCommand[] lampStates, sbyte delayBroadcasts, ushort delayTimeMs)
    {
        this.__lamp_state_count = lampStateCount;
        this.__lamp_states = lampStates;
        this.__delayBroadcasts = delayBroadcasts;
        this.__delayTimeMs = delayTimeMs;
    }

    /// <summary>
    /// Sizes the buffer with serialLength before writing. If serialize ever wrote a different
    /// number of bytes than serialLength counts, the buffer would be too short or would keep unused
    /// trailing bytes.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Wire layout is one count byte, then the lamp states, then one signed delay byte, then a
    /// 16-bit delay time. The method returns the offset just past the last byte, so a caller can
    /// chain the next field.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.LampStateCount);
        // With LampStateCount = 5, the count byte still says 5, but only three states follow.
        // deserialize applies the same cap, so the delay fields are still found right after the
        // third state.
        for (int i = 0; ((i < this.LampStateCount) && (i < 3)); i++)
        {
            _cgen_offset = this.LampStates[i].serialize(_cgen_dest, _cgen_offset);
        }

        // The delay fields come after the variable-length state list, so their position depends on
        // how many states were written.
        _cgen_offset = PrimitiveCodec.WriteSByte(_cgen_dest, _cgen_offset, this.DelayBroadcasts);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DelayTimeMs);
        return _cgen_offset;
    }

    public static LampConfig FromBytes(byte[] data)
    {
        return LampConfig.FromBytesAt(data, 0);
    }

    public static LampConfig FromBytesAt(byte[] data, int offset)
    {
        LampConfig message = new LampConfig();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads straight into the backing fields, because properties cannot be passed as out
    /// arguments. It overwrites the existing FadeLampCommand objects rather than creating new ones.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__lamp_state_count);
        // The count has just been read from the input, and this loop reads that many states, at
        // most three. If the count byte is 0, no states are read, and the delay byte is taken from
        // the very next position.
        for (int i = 0; ((i < this.LampStateCount) && (i < 3)); i++)
        {
            _cgen_offset = this.LampStates[i].deserialize(_cgen_src, _cgen_offset);
        }

        _cgen_offset = PrimitiveCodec.ReadSByte(_cgen_src, _cgen_offset, out this.__delayBroadcasts);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__delayTimeMs);
        return _cgen_offset;
    }

    /// <summary>
    /// Example: with LampStateCount = 2 and each state measuring n bytes, the length is 1 + 2n + 1
    /// + 2, which is 4 + 2n. With a count of 0 it is 4.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += 1;
        for (int i = 0; ((i < this.LampStateCount) && (i < 3)); i++)
        {
            length += this.LampStates[i].serialLength();
        }

        length += 1;
        length += 2;
        return length;
    }

    /// <summary>
    /// Hex fields use fixed width: a count of 2 prints as 0x02, and a DelayTimeMs of 500 prints as
    /// 0x01f4. The string ends with a newline, so nested entries printed inside lamp_states carry
    /// whatever endings FadeLampCommand.ToString adds.
    /// </summary>
    public override string ToString()
    {
        string result = "{";
        result = result + "lamp_state_count: ";
        result = result + "0x" + this.LampStateCount.ToString("x2");
        result = result + ", ";
        result = result + "lamp_states: ";
        string separator = "[";
        // This loop is capped at 3, like serialize and serialLength, so a LampStateCount above the
        // length of LampStates lists only the three stored entries.
        for (int i = 0; ((i < this.LampStateCount) && (i < 3)); i++)
        {
            result = result + separator + this.LampStates[i].ToString();
            separator = ", ";
        }

        result = result + "]";
        result = result + ", ";
        result = result + "delayBroadcasts: ";
        result = result + this.DelayBroadcasts.ToString();
        result = result + ", ";
        result = result + "delayTimeMs: ";
        result = result + "0x" + this.DelayTimeMs.ToString("x4");
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Wraps a single LightSettings value. Its bytes, size and text all come from that object, so this
/// class adds no bytes of its own.
/// </summary>
public class ConfigBlock : SerializableBase
{
    private LightSettings __color;

    public LightSettings Data
    {
        get
        {
            return this.__color;
        }

        set
        {
            this.__color = value;
        }
    }

    /// <summary>
    /// Creates the nested LightSettings so that deserialize, called through FromBytesAt, has an
    /// object to fill.
    /// </summary>
    public ConfigBlock()
    {
        this.__color = new LightSettings();
    }

    /// <summary>
    /// Keeps the given LightSettings reference. The Data property exposes that same object to
    /// callers.
    /// </summary>
    public ConfigBlock(LightSettings data)
    {
        this.__color = data;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Writing is handed off entirely to LightSettings.Serialize, and the offset it returns is
    /// passed back unchanged.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Data.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ConfigBlock FromBytes(byte[] data)
    {
        return ConfigBlock.FromBytesAt(data, 0);
    }

    public static ConfigBlock FromBytesAt(byte[] data, int offset)
    {
        ConfigBlock message = new ConfigBlock();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Fills the existing Data object in place and returns the offset LightSettings.Deserialize
    /// reports.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Data.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// The length equals LightSettings.GetSize(), which has to match the number of bytes that
    /// Serialize writes for ToBytes to fill its buffer exactly.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length = length + this.Data.GetSize();
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "data: ";
        result = result + this.Data.ToString();
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Wraps a single DriverStatus value in the same way ConfigBlock wraps LightSettings, except that
/// the nested calls are WriteTo, ReadFrom and GetSize.
/// </summary>
public class InfoBlock : SerializableBase
{
    private DriverStatus __brightness;

    public DriverStatus Info
    {
        get
        {
            return this.__brightness;
        }

        set
        {
            this.__brightness = value;
        }
    }

    /// <summary>
    /// Allocates the DriverStatus so that FromBytesAt can deserialize into it.
    /// </summary>
    public InfoBlock()
    {
        this.__brightness = new DriverStatus();
    }

    public InfoBlock(DriverStatus info)
    {
        this.__brightness = info;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// All bytes come from DriverStatus.WriteTo, and no framing is added around them.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Info.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static InfoBlock FromBytes(byte[] data)
    {
        return InfoBlock.FromBytesAt(data, 0);
    }

    public static InfoBlock FromBytesAt(byte[] data, int offset)
    {
        InfoBlock message = new InfoBlock();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads into the existing Info object, replacing its contents rather than the reference.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Info.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// The size comes entirely from DriverStatus.GetSize(), which has to agree with what WriteTo
    /// writes.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length = length + this.Info.GetSize();
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "data: ";
        result = result + this.Info.ToString();
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Pairs a LightSettings block with a 16-bit master brightness that comes after it on the wire.
/// </summary>
public class BrightnessSetting : SerializableBase
{
    private LightSettings __brightness;
    private ushort __masterBrightness;

    public LightSettings Data
    {
        get
        {
            return this.__brightness;
        }

        set
        {
            this.__brightness = value;
        }
    }

    public ushort MasterBrightness
    {
        get
        {
            return this.__masterBrightness;
        }

        set
        {
            this.__masterBrightness = value;
        }
    }

    /// <summary>
    /// Only the nested settings object is created here. MasterBrightness starts at 0 until it is
    /// set or deserialized.
    /// </summary>
    public BrightnessSetting()
    {
        this.__brightness = new LightSettings();
    }

    public BrightnessSetting(LightSettings data, ushort masterBrightness)
    {
        this.__brightness = data;
        this.__masterBrightness = masterBrightness;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The LightSettings bytes come first, so the master brightness offset depends on how many
    /// bytes Serialize writes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Data.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.MasterBrightness);
        return _cgen_offset;
    }

    public static BrightnessSetting FromBytes(byte[] data)
    {
        return BrightnessSetting.FromBytesAt(data, 0);
    }

    public static BrightnessSetting FromBytesAt(byte[] data, int offset)
    {
        BrightnessSetting message = new BrightnessSetting();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reading follows the same order as writing: the nested settings first, then the two
    /// brightness bytes from the offset they return.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Data.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__masterBrightness);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + this.Data.GetSize();
        // Example: if Data.GetSize() returns 10, the total is 10 + 2 = 12 bytes.
        length += 2;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "data: ";
        result = result + this.Data.ToString();
        result = result + ", ";
        result = result + "masterBrightness: ";
        // Printed as four hex digits, so a brightness of 255 appears as 0x00ff.
        result = result + "0x" + this.MasterBrightness.ToString("x4");
        result = result + "}\n";
        return result;
    }
}
// Read Write

public class OtpReadRequest : SerializableBase
{
    /// <summary>
    /// Fixed layout of four bytes in field order: one byte of I2C address, two bytes of OTP
    /// address, and one byte of read length.
    /// </summary>
    private byte __i2c_address;
    private ushort __otp_address;
    private byte __read_length;

    public byte I2cAddress
    {
        get
        {
            return this.__i2c_address;
        }

        set
        {
            this.__i2c_address = value;
        }
    }

    public ushort OtpAddress
    {
        get
        {
            return this.__otp_address;
        }

        set
        {
            this.__otp_address = value;
        }
    }

    public byte ReadLength
    {
        get
        {
            return this.__read_length;
        }

        set
        {
            this.__read_length = value;
        }
    }

    /// <summary>
    /// All fields default to 0. The message has no arrays or nested objects to allocate.
    /// </summary>
    public OtpReadRequest()
    {
    }

    public OtpReadRequest(byte i2cAddress, ushort otpAddress, byte readLength)
    {
        this.__i2c_address = i2cAddress;
        this.__otp_address = otpAddress;
        this.__read_length = readLength;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Field order here defines the wire format. deserialize reads the same three fields in the
    /// same order.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.OtpAddress);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ReadLength);
        return _cgen_offset;
    }

    public static OtpReadRequest FromBytes(byte[] data)
    {
        return OtpReadRequest.FromBytesAt(data, 0);
    }

    public static OtpReadRequest FromBytesAt(byte[] data, int offset)
    {
        OtpReadRequest message = new OtpReadRequest();
        message.deserialize(data, offset);
        return message;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The one-byte read length limits a request to at most 255 bytes.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__i2c_address);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__otp_address);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__read_length);
        return _cgen_offset;
    }

    /// <summary>
    /// Always 1 + 2 + 1 = 4 bytes, whatever the field values.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += 1;
        length += 2;
        length += 1;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "i2c_address: ";
        result = result + "0x" + this.I2cAddress.ToString("x2");
        result = result + ", ";
        result = result + "otp_address: ";
        result = result + "0x" + this.OtpAddress.ToString("x4");
        result = result + ", ";
        result = result + "read_length: ";
        result = result + "0x" + this.ReadLength.ToString("x2");
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Reply to an OTP read: a status, the echoed OTP address, a count byte, and up to 32 data bytes.
/// </summary>
public class OtpReadResponse : SerializableBase
{
    /// <summary>
    /// Bounds the data that is sent. serialLength uses it through Math.Min, while the loops use the
    /// matching literal 32.
    /// </summary>
    public const uint MaxDataLength = 32u;
    private EnumCodec.OtpMtpStatus __read_status;
    private ushort __otp_address;
    private byte __data_length;
    /// <summary>
    /// Its length is not checked. The loops only index positions below min(DataLength, 32).
    /// </summary>
    private byte[] __data;

    public EnumCodec.OtpMtpStatus ReadStatus
    {
        get
        {
            return this.__read_status;
        }

        set
        {
            this.__read_status = value;
        }
    }

    public ushort OtpAddress
    {
        get
        {
            return this.__otp_address;
        }

        set
        {
            this.__otp_address = value;
        }
    }

    public byte DataLength
    {
        get
        {
            return this.__data_length;
        }

        set
        {
            this.__data_length = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return this.__data;
        }

        set
        {
            this.__data = value;
        }
    }

    /// <summary>
    /// Allocates the full 32-byte buffer, so deserialize can store any clamped count without
    /// reallocating.
    /// </summary>
    public OtpReadResponse()
    {
        this.__data = new byte[32];
    }

    /// <summary>
    /// Keeps the given array reference. serialize reads Data[0] through Data[min(dataLength, 32) -
    /// 1], so the array must be at least that long.
    /// </summary>
    public OtpReadResponse(EnumCodec.OtpMtpStatus readStatus, ushort otpAddress, byte dataLength, byte[] data)
    {
        this.__read_status = readStatus;
        this.__otp_address = otpAddress;
        this.__data_length = dataLength;
        this.__data = data;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Layout is the status encoded by EnumCodec, then a 16-bit OTP address, then the count byte,
    /// then the data bytes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.ReadStatus);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.OtpAddress);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);
        // Example: with DataLength = 40, the count byte says 40, but only 32 data bytes follow.
        // The matching reader stops at 32 as well.
        for (int i = 0; ((i < this.DataLength) && (i < 32)); i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }

        return _cgen_offset;
    }

    public static OtpReadResponse FromBytes(byte[] data)
    {
        return OtpReadResponse.FromBytesAt(data, 0);
    }

    public static OtpReadResponse FromBytesAt(byte[] data, int offset)
    {
        OtpReadResponse message = new OtpReadResponse();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads into the preallocated Data array. Bytes at positions DataLength and beyond keep
    /// whatever values they held before.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.__read_status);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__otp_address);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data_length);
        // A count above 32 reads only 32 bytes, so the returned offset points just past those 32
        // bytes, not past the declared count.
        for (int i = 0; ((i < this.DataLength) && (i < 32)); i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data[i]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// The status size comes from EnumCodec for the current value. Example: a status size of s with
    /// DataLength = 40 gives s + 2 + 1 + 32.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += EnumCodec.SizeOfOtpMtpStatus(this.ReadStatus);
        length += 2;
        length += 1;
        length += (int)Math.Min((uint)this.DataLength, MaxDataLength);
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "read_status: ";
        result = result + this.ReadStatus.ToString();
        result = result + ", ";
        result = result + "otp_address: ";
        result = result + "0x" + this.OtpAddress.ToString("x4");
        result = result + ", ";
        result = result + "data_length: ";
        result = result + "0x" + this.DataLength.ToString("x2");
        result = result + ", ";
        result = result + "data: ";
        string separator = "[";
        // Capped at 32 like serialize, so DataLength above Data.Length lists only the stored bytes.
        for (int i = 0; ((i < this.DataLength) && (i < 32)); i++)
        {
            result = result + separator + "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }

        result = result + "]";
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Fixed two-byte message: an I2C address byte followed by an MTP address byte.
/// </summary>
public class I2cMtpAddress : SerializableBase
{
    private byte __i2c_address;
    private byte __mtp_address;

    public byte I2cAddress
    {
        get
        {
            return this.__i2c_address;
        }

        set
        {
            this.__i2c_address = value;
        }
    }

    public byte MtpAddress
    {
        get
        {
            return this.__mtp_address;
        }

        set
        {
            this.__mtp_address = value;
        }
    }

    /// <summary>
    /// Both addresses default to 0.
    /// </summary>
    public I2cMtpAddress()
    {
    }

    public I2cMtpAddress(byte i2cAddress, byte mtpAddress)
    {
        this.__i2c_address = i2cAddress;
        this.__mtp_address = mtpAddress;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpAddress);
        return _cgen_offset;
    }

    public static I2cMtpAddress FromBytes(byte[] data)
    {
        return I2cMtpAddress.FromBytesAt(data, 0);
    }

    public static I2cMtpAddress FromBytesAt(byte[] data, int offset)
    {
        I2cMtpAddress message = new I2cMtpAddress();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads the two bytes in the same order serialize writes them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__i2c_address);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__mtp_address);
        return _cgen_offset;
    }

    /// <summary>
    /// Always 2 bytes.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += 1;
        length += 1;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "i2c_address: ";
        result = result + "0x" + this.I2cAddress.ToString("x2");
        result = result + ", ";
        result = result + "mtp_address: ";
        result = result + "0x" + this.MtpAddress.ToString("x2");
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Reply to an MTP read: a status, an address byte, and a fixed block of 16 data bytes with no
/// count.
/// </summary>
public class MtpReadResponse : SerializableBase
{
    public const uint DataSize = 16u;
    private EnumCodec.OtpMtpStatus __read_status;
    private byte __mtp_address;
    private byte[] __data;

    public EnumCodec.OtpMtpStatus ReadStatus
    {
        get
        {
            return this.__read_status;
        }

        set
        {
            this.__read_status = value;
        }
    }

    public byte MtpAddress
    {
        get
        {
            return this.__mtp_address;
        }

        set
        {
            this.__mtp_address = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return this.__data;
        }

        set
        {
            this.__data = value;
        }
    }

    /// <summary>
    /// Allocates exactly 16 bytes so that deserialize can fill them in place.
    /// </summary>
    public MtpReadResponse()
    {
        this.__data = new byte[16];
    }

    /// <summary>
    /// Keeps the given array reference. serialize and ToString index 16 entries, so the array needs
    /// at least 16 bytes.
    /// </summary>
    public MtpReadResponse(EnumCodec.OtpMtpStatus readStatus, byte mtpAddress, byte[] data)
    {
        this.__read_status = readStatus;
        this.__mtp_address = mtpAddress;
        this.__data = data;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.ReadStatus);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpAddress);
        // Always writes 16 bytes, whatever Data.Length is, because the block size is fixed on the
        // wire.
        for (int i = 0; i < 16; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }

        return _cgen_offset;
    }

    public static MtpReadResponse FromBytes(byte[] data)
    {
        return MtpReadResponse.FromBytesAt(data, 0);
    }

    public static MtpReadResponse FromBytesAt(byte[] data, int offset)
    {
        MtpReadResponse message = new MtpReadResponse();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads the 16 bytes into the existing array, overwriting all of it.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.__read_status);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__mtp_address);
        for (int i = 0; i < 16; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data[i]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// The length is the status size plus 1 + 16, so a one-byte status gives 18.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += EnumCodec.SizeOfOtpMtpStatus(this.ReadStatus);
        length += 1;
        length += 16;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "read_status: ";
        result = result + this.ReadStatus.ToString();
        result = result + ", ";
        result = result + "mtp_address: ";
        result = result + "0x" + this.MtpAddress.ToString("x2");
        result = result + ", ";
        result = result + "data: ";
        string separator = "[";
        // Prints all 16 bytes as two-digit hex values inside brackets.
        for (int i = 0; i < 16; i++)
        {
            result = result + separator + "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }

        result = result + "]";
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Request to write a 16-byte block to an MTP address on the device at the given I2C address.
/// </summary>
public class MtpWriteRequest : SerializableBase
{
    public const uint DataSize = 16u;
    private byte __i2c_address;
    private byte __mtp_address;
    private byte[] __data;

    public byte I2cAddress
    {
        get
        {
            return this.__i2c_address;
        }

        set
        {
            this.__i2c_address = value;
        }
    }

    public byte MtpAddress
    {
        get
        {
            return this.__mtp_address;
        }

        set
        {
            this.__mtp_address = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return this.__data;
        }

        set
        {
            this.__data = value;
        }
    }

    /// <summary>
    /// Creates a zero-filled 16-byte block, so an unset request writes 16 zero bytes.
    /// </summary>
    public MtpWriteRequest()
    {
        this.__data = new byte[16];
    }

    /// <summary>
    /// The array is kept as given. It needs at least 16 entries, because serialize reads exactly
    /// 16.
    /// </summary>
    public MtpWriteRequest(byte i2cAddress, byte mtpAddress, byte[] data)
    {
        this.__i2c_address = i2cAddress;
        this.__mtp_address = mtpAddress;
        this.__data = data;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Layout is the I2C address byte, then the MTP address byte, then 16 data bytes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpAddress);
        for (int i = 0; i < 16; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }

        return _cgen_offset;
    }

    public static MtpWriteRequest FromBytes(byte[] data)
    {
        return MtpWriteRequest.FromBytesAt(data, 0);
    }

    public static MtpWriteRequest FromBytesAt(byte[] data, int offset)
    {
        MtpWriteRequest message = new MtpWriteRequest();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads the same 18 bytes in order, filling the preallocated array.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__i2c_address);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__mtp_address);
        for (int i = 0; i < 16; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data[i]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Always 1 + 1 + 16 = 18 bytes.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += 1;
        length += 1;
        length += 16;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "i2c_address: ";
        result = result + "0x" + this.I2cAddress.ToString("x2");
        result = result + ", ";
        result = result + "mtp_address: ";
        result = result + "0x" + this.MtpAddress.ToString("x2");
        result = result + ", ";
        result = result + "data: ";
        string separator = "[";
        for (int i = 0; i < 16; i++)
        {
            result = result + separator + "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }

        result = result + "]";
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Reply to an MTP write: the status followed by the echoed MTP address byte.
/// </summary>
public class MtpWriteResponse : SerializableBase
{
    private EnumCodec.OtpMtpStatus __write_status;
    private byte __mtp_address;

    public EnumCodec.OtpMtpStatus WriteStatus
    {
        get
        {
            return this.__write_status;
        }

        set
        {
            this.__write_status = value;
        }
    }

    public byte MtpAddress
    {
        get
        {
            return this.__mtp_address;
        }

        set
        {
            this.__mtp_address = value;
        }
    }

    /// <summary>
    /// The status holds the enum's default value until it is set or deserialized.
    /// </summary>
    public MtpWriteResponse()
    {
    }

    public MtpWriteResponse(EnumCodec.OtpMtpStatus writeStatus, byte mtpAddress)
    {
        this.__write_status = writeStatus;
        this.__mtp_address = mtpAddress;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The status goes first, so the address byte's offset depends on the size EnumCodec writes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.WriteStatus);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpAddress);
        return _cgen_offset;
    }

    public static MtpWriteResponse FromBytes(byte[] data)
    {
        return MtpWriteResponse.FromBytesAt(data, 0);
    }

    public static MtpWriteResponse FromBytesAt(byte[] data, int offset)
    {
        MtpWriteResponse message = new MtpWriteResponse();
        message.deserialize(data, offset);
        return message;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.__write_status);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__mtp_address);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // Example: a one-byte status makes this reply 2 bytes long.
        length += EnumCodec.SizeOfOtpMtpStatus(this.WriteStatus);
        length += 1;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "write_status: ";
        result = result + this.WriteStatus.ToString();
        result = result + ", ";
        result = result + "mtp_address: ";
        result = result + "0x" + this.MtpAddress.ToString("x2");
        result = result + "}\n";
        return result;
    }
}

/// <summary>
/// Request to read XDATA memory. Both the address and the read length are 16-bit values.
/// </summary>
public class XdataReadRequest : SerializableBase
{
    private byte __i2c_address;
    private ushort __xdata_address;
    /// <summary>
    /// Two bytes wide, unlike the single-byte read length in OtpReadRequest, so up to 65535 bytes
    /// can be requested.
    /// </summary>
    private ushort __read_length;

    public byte I2cAddress
    {
        get
        {
            return this.__i2c_address;
        }

        set
        {
            this.__i2c_address = value;
        }
    }

    public ushort XdataAddress
    {
        get
        {
            return this.__xdata_address;
        }

        set
        {
            this.__xdata_address = value;
        }
    }

    public ushort ReadLength
    {
        get
        {
            return this.__read_length;
        }

        set
        {
            this.__read_length = value;
        }
    }

    public XdataReadRequest()
    {
    }

    public XdataReadRequest(byte i2cAddress, ushort xdataAddress, ushort readLength)
    {
        this.__i2c_address = i2cAddress;
        this.__xdata_address = xdataAddress;
        this.__read_length = readLength;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Layout is the I2C address byte, then the 16-bit XDATA address, then the 16-bit length.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.XdataAddress);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.ReadLength);
        return _cgen_offset;
    }

    public static XdataReadRequest FromBytes(byte[] data)
    {
        return XdataReadRequest.FromBytesAt(data, 0);
    }

    public static XdataReadRequest FromBytesAt(byte[] data, int offset)
    {
        XdataReadRequest message = new XdataReadRequest();
        message.deserialize(data, offset);
        return message;
    }

    /// <summary>
    /// Reads the three fields in the same order they are written.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.__i2c_address);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__xdata_address);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__read_length);
        return _cgen_offset;
    }

    /// <summary>
    /// Always 1 + 2 + 2 = 5 bytes.
    /// </summary>
    public int serialLength()
    {
        int length = 0;
        length += 1;
        length += 2;
        length += 2;
        return length;
    }

    public override string ToString()
    {
        string result = "{";
        result = result + "i2c_address: ";
        result = result + "0x" + this.I2cAddress.ToString("x2");
        result = result + ", ";
        result = result + "xdata_address: ";
        result = result + "0x" + this.XdataAddress.ToString("x4");
        result = result + ", ";
        result = result + "read_length: ";
        // Printed as four hex digits, so a length of 256 appears as 0x0100.
        result = result + "0x" + this.ReadLength.ToString("x4");
        result = result + "}\n";
        return result;
    }
}
