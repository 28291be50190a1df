using System;
using System.Linq;

/// <summary>
/// Fixed-layout record: a header followed by exactly 3 value bytes and 8 extra bytes, with no
/// length prefix, so the byte count is always the header size plus 11.
/// </summary>
public class Descriptor
{
    /// <summary>
    /// Documents the value-byte count; the serialization loops use the literal 3, so changing this
    /// constant alone does not change the wire layout.
    /// </summary>
    public const uint FirstPartLength = 3;
    /// <summary>
    /// Documents the extra-byte count; the loops use the literal 8, so both must be changed
    /// together.
    /// </summary>
    public const uint SecondPartLength = 8;

    private FixedByteArrayRecord header;
    public FixedByteArrayRecord Header
    {
        get { return header; }
        set { header = value; }
    }

    private byte[] values;
    public byte[] Values
    {
        get{return values;}
        set{values = value;}
    }

    private byte[] extra;
    public byte[] Extra
    {
        get{return extra;}
        set{extra = value;}
    }

    public Descriptor()
    {
        header = new FixedByteArrayRecord();
        values = new byte[3];
        extra = new byte[8];
    }

    /// <summary>
    /// Stores the given arrays by reference; WriteTo later indexes exactly 3 and 8 elements, so
    /// shorter arrays throw IndexOutOfRangeException and longer ones are silently truncated on
    /// write.
    /// </summary>
    public Descriptor(FixedByteArrayRecord inHeader, byte[] inValues, byte[] inExtra)
    {
        header = inHeader;
        values = inValues;
        extra = inExtra;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {
        // The header goes first and its returned offset feeds the next field; each write returns
        // the position just past what it wrote.
        Offset = Header.SerializeInto(data, Offset);

        // Exactly 3 bytes are always written whatever Values.Length is, keeping the record at a
        // fixed size.
        for (int i = 0; i < 3; i++)
        {
            Offset = BigEndianCodec.WriteByte(data, Offset, Values[i]);
        }

        for (int i = 0; i < 8; i++)
        {
            Offset = BigEndianCodec.WriteByte(data, Offset, Extra[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a Descriptor object
    /// </summary>
    public static Descriptor FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a Descriptor object from a specific location
    /// </summary>
    public static Descriptor FromBytes(byte[] dataBuffer, int Offset)
    {
        // Starts from the default constructor so the 3- and 8-byte arrays exist before ReadFrom
        // fills them in place.
        Descriptor _result = new Descriptor();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {
        byte _bytearray;

        Offset = Header.ReadFrom(dataBuffer, Offset);

        for (int i = 0; i < 3; i++)
        {
            Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out _bytearray);
            values[i] = _bytearray;
        }

        for (int i = 0; i < 8; i++)
        {
            Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out _bytearray);
            extra[i] = _bytearray;
        }

        return Offset;
    }

    /// <summary>
    /// Get Descriptor length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        // The header size is asked of the header itself, so a variable-size header changes the
        // total; the rest is a constant 11 bytes.
        _length += Header.GetSerializedSize();

        _length += 3;

        _length += 8;

        return _length;
    }


    /// <summary>
    /// Human-readable dump only; the format strings come from StringLookup and nothing parses this
    /// output back.
    /// </summary>
    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(94648);

        _result += Header.ToString();
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94538);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 3; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Values[i].ToString(StringLookup.GetString(23495));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94517);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 8; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Extra[i].ToString(StringLookup.GetString(23495));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Composite record laid out as: 1 kind byte, a Descriptor, a 2-byte big-endian offset, an
/// OffsetValue, 1 tag byte, then 16 payload bytes. Field order here must match ReadFrom and GetSize
/// exactly.
/// </summary>
public class Record2
{
    /// <summary>
    /// Documents the payload length; the loops and GetSize use the literal 16.
    /// </summary>
    public const uint ExtraLength = 16;

    /// <summary>
    /// Private field names differ from the public property names (for example, Kind wraps
    /// CommandNumber); the wire order follows WriteTo, not declaration order.
    /// </summary>
    private byte CommandNumber;        private Descriptor Header;        private ushort SequenceNumber;        private OffsetValue DeviceInfo;        private byte ModuleVersion;        private byte[] Characters;

    public byte Kind
    {
        get{return CommandNumber;}
        set{CommandNumber = value;}
    }

    public Descriptor Descriptor
    {
        get{return Header;}
        set{Header = value;}
    }

    public ushort Offset
    {
        get{return SequenceNumber;}
        set{SequenceNumber = value;}
    }

    public OffsetValue Info
    {
        get{return DeviceInfo;}
        set{DeviceInfo = value;}
    }

    public byte Tag
    {
        get{return ModuleVersion;}
        set{ModuleVersion = value;}
    }

    public byte[] Payload
    {
        get{return Characters;}
        set{Characters = value;}
    }

    public Record2()
    {
        Header = new Descriptor();
        DeviceInfo = new OffsetValue();
        Characters = new byte[16];
    }

    /// <summary>
    /// Stores the given objects and array by reference; inPayload must hold at least 16 bytes or
    /// WriteTo throws.
    /// </summary>
    public Record2(byte inKind, Descriptor inDescriptor, ushort inOffset, OffsetValue inInfo, byte inTag, byte[] inPayload)
    {
        CommandNumber = inKind;
        Header = inDescriptor;
        SequenceNumber = inOffset;
        DeviceInfo = inInfo;
        ModuleVersion = inTag;
        Characters = inPayload;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {
        // The kind byte must come first: ReadFrom reads it before the nested Descriptor, and any
        // reordering shifts every later field.
        Offset = BigEndianCodec.WriteByte(data, Offset, CommandNumber);

        Offset = Header.WriteTo(data, Offset);
        // Written as two bytes through BigEndianCodec, so the most significant byte comes first.
        Offset = BigEndianCodec.WriteUInt16(data, Offset, SequenceNumber);

        Offset = DeviceInfo.WriteTo(data, Offset);
        Offset = BigEndianCodec.WriteByte(data, Offset, ModuleVersion);

        for (int i = 0; i < 16; i++)
        {
            Offset = BigEndianCodec.WriteByte(data, Offset, Payload[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a Record2 object
    /// </summary>
    public static Record2 FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a Record2 object from a specific location
    /// </summary>
    public static Record2 FromBytes(byte[] dataBuffer, int Offset)
    {
        Record2 _result = new Record2();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {
        // Reads straight into the backing fields through out parameters; the nested Descriptor and
        // OffsetValue are filled in place, so they must be non-null beforehand, as the default
        // constructor guarantees.
        Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out CommandNumber);
        Offset = Header.ReadFrom(dataBuffer, Offset);
        Offset = BigEndianCodec.ReadUInt16(dataBuffer, Offset, out SequenceNumber);
        Offset = DeviceInfo.ReadFrom(dataBuffer, Offset);
        Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out ModuleVersion);

        for (int i = 0; i < 16; i++)
        {
            // Fills the existing 16-byte array in place rather than allocating a new one; a
            // shorter array set through Payload makes this throw.
            Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out Characters[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Get Record2 length
    /// </summary>
    public int GetSize()
    {
        // Total is 1 + Descriptor size + 2 + OffsetValue size + 1 + 16. For example, with a header
        // of h bytes and an OffsetValue of v bytes, that is 20 + (h + 11) + v.
        int _length = 0;

        _length += 1;

        _length += Header.GetSize();
        _length += 2;

        _length += DeviceInfo.GetSize();
        _length += 1;

        _length += 16;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(17202);

        _result = _result + StringLookup.GetString(23326) + CommandNumber.ToString(StringLookup.GetString(23495));
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94639);
        _result += Header.ToString();
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94622);
        _result = _result + StringLookup.GetString(23326) + SequenceNumber.ToString(StringLookup.GetString(23325));
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94603);
        _result += DeviceInfo.ToString();
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94820);
        _result = _result + StringLookup.GetString(23326) + ModuleVersion.ToString(StringLookup.GetString(23495));
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94814);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 16; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Characters[i].ToString(StringLookup.GetString(23495));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Device entry: a route header, an encoded device type and a 2-byte big-endian port, in that
/// order.
/// </summary>
public class DeviceEntry2
{
    private PacketHeader2 route;        private EnumCodec.DeviceType device;        private ushort port;

    public PacketHeader2 Route
    {
        get{return route;}
        set{route = value;}
    }

    public EnumCodec.DeviceType Device
    {
        get{return device;}
        set{device = value;}
    }

    public ushort Port
    {
        get{return port;}
        set{port = value;}
    }

    /// <summary>
    /// Only the route is allocated; device and port keep their default zero values until they are
    /// read or set.
    /// </summary>
    public DeviceEntry2()
    {
        route = new PacketHeader2();
    }

    public DeviceEntry2(PacketHeader2 inRoute, EnumCodec.DeviceType inDevice, ushort inPort)
    {
        route = inRoute;
        device = inDevice;
        port = inPort;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {
        Offset = Route.WriteTo(data, Offset);
        Offset = EnumCodec.WriteDeviceType(data, Offset, Device);
        Offset = BigEndianCodec.WriteUInt16(data, Offset, Port);

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a DeviceEntry2 object
    /// </summary>
    public static DeviceEntry2 FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a DeviceEntry2 object from a specific location
    /// </summary>
    public static DeviceEntry2 FromBytes(byte[] dataBuffer, int Offset)
    {
        DeviceEntry2 _result = new DeviceEntry2();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {
        Offset = Route.ReadFrom(dataBuffer, Offset);
        // The device type's encoded width is decided by EnumCodec, so the port's offset depends on
        // it rather than being fixed.
        Offset = EnumCodec.ReadDeviceType(dataBuffer, Offset, out device);
        Offset = BigEndianCodec.ReadUInt16(dataBuffer, Offset, out port);

        return Offset;
    }

    /// <summary>
    /// Get DeviceEntry2 length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        _length += Route.GetSerializedSize();

        // Takes the size from the current Device value, so GetSize must be called after Device is
        // set to match the bytes WriteTo produces.
        _length += EnumCodec.GetDeviceTypeSize(Device);

        _length += 2;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(94771);
        _result += Route.ToString();
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94766);
        _result += Device.ToString();
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(31126);
        _result = _result + StringLookup.GetString(23326) + Port.ToString(StringLookup.GetString(23325));
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Five signed 16-bit values, each written big-endian, always 10 bytes.
/// </summary>
public class ShortBlock3
{
    public const uint ElementCount = 5;

    private short[] values;

    public short[] Values
    {
        get{return values;}
        set{values = value;}
    }

    public ShortBlock3()
    {
        // Fixed at 5 elements; the loops and GetSize(10 = 5 × 2) assume this length.
        values = new short[5];
    }

    public ShortBlock3(short[] inValues)
    {
        values = inValues;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {

        for (int i = 0; i < 5; i++)
        {
            Offset = BigEndianCodec.WriteInt16(data, Offset, Values[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a ShortBlock3 object
    /// </summary>
    public static ShortBlock3 FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a ShortBlock3 object from a specific location
    /// </summary>
    public static ShortBlock3 FromBytes(byte[] dataBuffer, int Offset)
    {
        ShortBlock3 _result = new ShortBlock3();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {
        short _shortarray;

        for (int i = 0; i < 5; i++)
        {
            Offset = BigEndianCodec.ReadInt16(dataBuffer, Offset, out _shortarray);
            values[i] = _shortarray;
        }

        return Offset;
    }

    /// <summary>
    /// Get ShortBlock3 length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        // 5 elements × 2 bytes = 10; the size does not depend on Values.Length.
        _length += 10;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(19523);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 5; i++)
            {
                _result += separator;
                // Printed with the default short formatting, unlike the byte and ushort dumps,
                // which use a lookup format string.
                _result += Values[i].ToString();
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Six ShortBlock3 blocks laid out back to back, with no count on the wire: 6 × 10 = 60 bytes.
/// </summary>
public class ShortBlockSet
{
    public const uint BlockCount = 6;

    private ShortBlock3[] blocks;

    public ShortBlock3[] Blocks
    {
        get{return blocks;}
        set{blocks = value;}
    }

    public ShortBlockSet()
    {
        // Every slot is filled so ReadFrom can fill the blocks in place; a null slot would throw
        // on read, write or size.
        blocks = new ShortBlock3[BlockCount];
        for (int i = 0; i < Blocks.Length; i++)
        {
            Blocks[i] = new ShortBlock3();
        }
    }

    /// <summary>
    /// Takes the array by reference; the loops always touch exactly 6 entries, so fewer than 6
    /// throws.
    /// </summary>
    public ShortBlockSet(ShortBlock3[] inBlocks)
    {
        blocks = inBlocks;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {

        for (int i = 0; i < 6; i++)
        {
            Offset = Blocks[i].WriteTo(data, Offset);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a ShortBlockSet object
    /// </summary>
    public static ShortBlockSet FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a ShortBlockSet object from a specific location
    /// </summary>
    public static ShortBlockSet FromBytes(byte[] dataBuffer, int Offset)
    {
        ShortBlockSet _result = new ShortBlockSet();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {

        for (int i = 0; i < 6; i++)
        {
            Offset = Blocks[i].ReadFrom(dataBuffer, Offset);
        }

        return Offset;
    }

    /// <summary>
    /// Get ShortBlockSet length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        // Sums each block's own size; with the default blocks this is 6 × 10 = 60.
        for (int i = 0; i < 6; i++)
        {
            _length += Blocks[i].GetSize();
        }

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(94736);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 6; i++)
            {
                _result += separator;
                _result += Blocks[i].ToString();
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Five unsigned 16-bit values, each written big-endian, always 10 bytes.
/// </summary>
public class UShortBlock
{
    public const uint ElementCount = 5;

    private ushort[] values;

    public ushort[] Values
    {
        get{return values;}
        set{values = value;}
    }

    public UShortBlock()
    {
        values = new ushort[5];
    }

    public UShortBlock(ushort[] inValues)
    {
        values = inValues;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {

        for (int i = 0; i < 5; i++)
        {
            Offset = BigEndianCodec.WriteUInt16(data, Offset, Values[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a UShortBlock object
    /// </summary>
    public static UShortBlock FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a UShortBlock object from a specific location
    /// </summary>
    public static UShortBlock FromBytes(byte[] dataBuffer, int Offset)
    {
        UShortBlock _result = new UShortBlock();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {

        for (int i = 0; i < 5; i++)
        {
            // Reads directly into the existing array slots, so the array must hold at least 5
            // elements.
            Offset = BigEndianCodec.ReadUInt16(dataBuffer, Offset, out values[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Get UShortBlock length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        _length += 10;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(94747);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 5; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Values[i].ToString(StringLookup.GetString(23325));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}

/// <summary>
/// Six UShortBlock blocks followed by six big-endian 32-bit counters: 6 × 10 + 6 × 4 = 84 bytes.
/// All blocks come before all counters, not interleaved.
/// </summary>
public class UShortBlockSet
{
    public const uint BlockCount = 6;
    public const uint CounterCount = 6;

    private UShortBlock[] blocks;        private uint[] counters;

    public UShortBlock[] Blocks
    {
        get{return blocks;}
        set{blocks = value;}
    }

    public uint[] Counters
    {
        get{return counters;}
        set{counters = value;}
    }

    public UShortBlockSet()
    {
        // The literal 6 matches BlockCount and CounterCount; blocks are filled in so ReadFrom can
        // fill them in place.
        blocks = new UShortBlock[6];
        counters = new uint[6];
        for (int i = 0; i < Blocks.Length; i++)
        {
            Blocks[i] = new UShortBlock();
        }
    }

    public UShortBlockSet(UShortBlock[] inBlocks, uint[] inCounters)
    {
        blocks = inBlocks;
        counters = inCounters;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {

        for (int i = 0; i < 6; i++)
        {
            Offset = Blocks[i].WriteTo(data, Offset);
        }

        // Counters follow only after all six blocks, and ReadFrom must keep this same order.
        for (int i = 0; i < 6; i++)
        {
            Offset = BigEndianCodec.WriteUInt32(data, Offset, Counters[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a UShortBlockSet object
    /// </summary>
    public static UShortBlockSet FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a UShortBlockSet object from a specific location
    /// </summary>
    public static UShortBlockSet FromBytes(byte[] dataBuffer, int Offset)
    {
        UShortBlockSet _result = new UShortBlockSet();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {

        for (int i = 0; i < 6; i++)
        {
            Offset = Blocks[i].ReadFrom(dataBuffer, Offset);
        }

        for (int i = 0; i < 6; i++)
        {
            Offset = BigEndianCodec.ReadUInt32(dataBuffer, Offset, out counters[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Get UShortBlockSet length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        for (int i = 0; i < 6; i++)
        {
            _length += Blocks[i].GetSize();
        }

        // 24 = 6 counters × 4 bytes; this is fixed regardless of Counters.Length.
        _length += 24;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        // Uses the same label lookup as UShortBlock's dump.
        _result += StringLookup.GetString(94747);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 6; i++)
            {
                _result += separator;
                _result += Blocks[i].ToString();
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(23589);

        _result += StringLookup.GetString(94720);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 6; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Counters[i].ToString(StringLookup.GetString(23549));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}
