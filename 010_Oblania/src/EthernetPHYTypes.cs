/*
 * Defines record types that convert to and from byte buffers, each built around the same pattern.
 * ToBytes asks serialLength for the exact size, allocates that buffer and calls serialize at
 * offset 0. FromBytes and FromBytesAt create a default instance and let deserialize fill it.
 * serialize and deserialize pass an offset through one codec call per field and return the offset
 * just past the record, so several records can be chained in one buffer. The field order in
 * serialize, deserialize and serialLength must stay identical. MemoryPartitionTable nests
 * MemoryPartition records behind a count byte, and each ToString renders brace-delimited key:value
 * text.
 */
using System;

/// <summary>
/// Wire layout is four single bytes followed by three enum fields, each written by EnumCodec at a
/// width that EnumCodec's size functions report for the current value.
/// </summary>
public class
    ErrorIndicatorStatus : IRecordSerializer
{
    private byte _indicatorEnable;
    private byte _indicatorProvisioned;
    private byte _indication;
    private byte _message;
    private EnumCodec.TErrorIndicatorState _indicatorState;
    private EnumCodec.TGreenphyNetworkState _greenphyNetworkState;
    private EnumCodec.TErrorColor _currentIndicatorColor;

    /// <summary>
    /// FirstByte through FourthByte are the four leading wire bytes in wire order; the backing
    /// field names appear only as ToString keys and deserialize targets.
    /// </summary>
    public byte FirstByte
    {
        get { return _indicatorEnable; }
        set { _indicatorEnable = value; }
    }
    public byte SecondByte
    {
        get { return _indicatorProvisioned; }
        set { _indicatorProvisioned = value; }
    }
    public byte ThirdByte
    {
        get { return _indication; }
        set { _indication = value; }
    }
    public byte FourthByte
    {
        get { return _message; }
        set { _message = value; }
    }
    public EnumCodec.TErrorIndicatorState IndicatorState
    {
        get { return _indicatorState; }
        set { _indicatorState = value; }
    }
    public EnumCodec.TGreenphyNetworkState NetworkState
    {
        get { return _greenphyNetworkState; }
        set { _greenphyNetworkState = value; }
    }
    public EnumCodec.TErrorColor ErrorColor
    {
        get { return _currentIndicatorColor; }
        set { _currentIndicatorColor = value; }
    }

    /// <summary>
    /// Leaves every field at its default; FromBytesAt depends on this constructor before
    /// deserialize overwrites all seven fields.
    /// </summary>
    public ErrorIndicatorStatus()
    {
    }

    public ErrorIndicatorStatus(byte indicatorEnable, byte indicatorProvisioned, byte indication, byte message, EnumCodec.TErrorIndicatorState indicatorState, EnumCodec.TGreenphyNetworkState networkState, EnumCodec.TErrorColor errorColor)
    {
        _indicatorEnable = indicatorEnable;
        _indicatorProvisioned = indicatorProvisioned;
        _indication = indication;
        _message = message;
        _indicatorState = indicatorState;
        _greenphyNetworkState = networkState;
        _currentIndicatorColor = errorColor;
    }

    /// <summary>
    /// The buffer is sized by serialLength for the current values, so the offset that serialize
    /// returns equals the array length and is not needed.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    /// <summary>
    /// The destination must have at least serialLength() bytes free from the offset; each codec
    /// call returns the advanced offset, which feeds the next call.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The four plain bytes land at offset, offset+1, offset+2 and offset+3 before any enum is
        // written.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FirstByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, SecondByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ThirdByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FourthByte);
        _cgen_offset = EnumCodec.WriteErrorIndicatorState(_cgen_dest, _cgen_offset, IndicatorState);
        _cgen_offset = EnumCodec.WriteGreenphyNetworkState(_cgen_dest, _cgen_offset, NetworkState);
        _cgen_offset = EnumCodec.WriteErrorColor(_cgen_dest, _cgen_offset, ErrorColor);
        return _cgen_offset;
    }

    public static ErrorIndicatorStatus FromBytes(byte[] _cgen_input)
    {
        return ErrorIndicatorStatus.FromBytesAt(_cgen_input, 0);
    }

    /// <summary>
    /// The end offset from deserialize is discarded here, so a caller that needs the position of a
    /// following record should call deserialize on an instance directly.
    /// </summary>
    public static ErrorIndicatorStatus FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        ErrorIndicatorStatus _cgen_output_var = new ErrorIndicatorStatus();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    /// <summary>
    /// Reads through out parameters straight into the backing fields, bypassing the property
    /// setters; the order mirrors serialize field for field.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _indicatorEnable);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _indicatorProvisioned);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _indication);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _message);
        _cgen_offset = EnumCodec.ReadErrorIndicatorState(_cgen_src, _cgen_offset, out _indicatorState);
        _cgen_offset = EnumCodec.ReadGreenphyNetworkState(_cgen_src, _cgen_offset, out _greenphyNetworkState);
        _cgen_offset = EnumCodec.ReadErrorColor(_cgen_src, _cgen_offset, out _currentIndicatorColor);
        return _cgen_offset;
    }

    /// <summary>
    /// Counts 4 bytes for the raw fields plus whatever EnumCodec reports for each enum, so it
    /// depends on the current enum values and should be called after they are set.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        // Enum widths are taken from the values themselves rather than fixed counts, matching how
        // the Write calls encode them.
        _cgen_length += EnumCodec.SizeOfErrorIndicatorState(IndicatorState);
        _cgen_length += EnumCodec.SizeOfGreenphyNetworkState(NetworkState);
        _cgen_length += EnumCodec.SizeOfErrorColor(ErrorColor);
        return _cgen_length;
    }

    /// <summary>
    /// Bytes are printed in hex without a prefix (255 appears as FF) and enums by their default
    /// ToString name; keys use the field names, not the property names.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "indicatorEnable" + "\"" + ":" + FirstByte.ToString("X") + ",";
        text = text + "\"" + "indicatorProvisioned" + "\"" + ":" + SecondByte.ToString("X") + ",";
        text = text + "\"" + "indication" + "\"" + ":" + ThirdByte.ToString("X") + ",";
        text = text + "\"" + "message" + "\"" + ":" + FourthByte.ToString("X") + ",";
        text = text + "\"" + "indicatorState" + "\"" + ":\"" + IndicatorState + ",";
        text = text + "\"" + "greenphyNetworkState" + "\"" + ":\"" + NetworkState + ",";
        text = text + "\"" + "currentIndicatorColor" + "\"" + ":\"" + ErrorColor;
        text = text + "}";
        return text;
    }
}


/// <summary>
/// Holds one unsigned 32-bit value, written and read by BigEndianCodec as the 4 bytes that
/// serialLength counts.
/// </summary>
public class
    Uint32Value : IRecordSerializer
{
    private uint _RGB;

    public uint Value
    {
        get { return _RGB; }
        set { _RGB = value; }
    }

    public Uint32Value()
    {
    }

    public Uint32Value(uint value)
    {
        _RGB = value;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }

    public static Uint32Value FromBytes(byte[] _cgen_input)
    {
        return Uint32Value.FromBytesAt(_cgen_input, 0);
    }

    public static Uint32Value FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        Uint32Value _cgen_output_var = new Uint32Value();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads straight into the backing field and returns offset plus whatever BigEndianCodec
        // advances.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _RGB);
        return _cgen_offset;
    }

    /// <summary>
    /// The size is constant at 4 regardless of the stored value.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += 4;
        return _cgen_length;
    }

    /// <summary>
    /// Prints the value in decimal under the key RGB, for example 16 as 16 rather than 10.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "RGB" + "\"" + ":" + Value.ToString("D");
        text = text + "}";
        return text;
    }
}


/// <summary>
/// Layout is one Level byte followed by a ShowFilterMode enum whose width comes from
/// EnumCodec.GetShowFilterModeSize.
/// </summary>
public class
    FilterSettings : IRecordSerializer
{
    private byte _port;
    private EnumCodec.TShowFilterMode _mode;

    public byte Level
    {
        get { return _port; }
        set { _port = value; }
    }
    public EnumCodec.TShowFilterMode FilterMode
    {
        get { return _mode; }
        set { _mode = value; }
    }

    public FilterSettings()
    {
    }

    public FilterSettings(byte level, EnumCodec.TShowFilterMode filterMode)
    {
        _port = level;
        _mode = filterMode;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    /// <summary>
    /// Level is written before FilterMode; deserialize reads them in the same order into _port and
    /// _mode.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Level);
        _cgen_offset = EnumCodec.WriteShowFilterMode(_cgen_dest, _cgen_offset, FilterMode);
        return _cgen_offset;
    }

    public static FilterSettings FromBytes(byte[] _cgen_input)
    {
        return FilterSettings.FromBytesAt(_cgen_input, 0);
    }

    public static FilterSettings FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        FilterSettings _cgen_output_var = new FilterSettings();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _port);
        _cgen_offset = EnumCodec.ReadShowFilterMode(_cgen_src, _cgen_offset, out _mode);
        return _cgen_offset;
    }

    /// <summary>
    /// One byte for Level plus the enum width for the current FilterMode value.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += 1;
        _cgen_length += EnumCodec.GetShowFilterModeSize(FilterMode);
        return _cgen_length;
    }

    /// <summary>
    /// Keys are port and mode, the backing field names; Level is shown in hex.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "port" + "\"" + ":" + Level.ToString("X") + ",";
        text = text + "\"" + "mode" + "\"" + ":\"" + FilterMode;
        text = text + "}";
        return text;
    }
}


/// <summary>
/// Layout is one index byte followed by a nested FourWords payload that writes and reads itself
/// through WriteTo and ReadFrom.
/// </summary>
public class 
    IndexedPayload : IRecordSerializer
{
    private byte _index;
    private FourWords _payload;

    public byte Index
    {
        get { return _index; }
        set { _index = value; } 
    }
    public FourWords Payload
    {
        get { return _payload; }
        set { _payload = value; }
    }

    /// <summary>
    /// Creates a payload so that deserialize, called by FromBytesAt on a fresh instance, has an
    /// object for Payload.ReadFrom to read into.
    /// </summary>
    public IndexedPayload()
    {
        _payload = new FourWords();
    }

    /// <summary>
    /// Stores the given index and payload as passed.
    /// </summary>
    public IndexedPayload(byte index, FourWords payload)
    {
        _index = index;
        _payload = payload;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    /// <summary>
    /// The index byte goes first; Payload.WriteTo continues at the next offset and returns the
    /// offset after the payload.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Index);
        _cgen_offset = Payload.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static IndexedPayload FromBytes(byte[] _cgen_input)
    {
        return IndexedPayload.FromBytesAt(_cgen_input, 0);
    }

    public static IndexedPayload FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        IndexedPayload _cgen_output_var = new IndexedPayload();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    /// <summary>
    /// The payload is read through the existing Payload object, whose ReadFrom returns the offset
    /// past its bytes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _index);
        _cgen_offset = Payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// Size is 1 for the index plus whatever Payload.GetSize() reports.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += 1;
        _cgen_length += Payload.GetSize();
        return _cgen_length;
    }

    /// <summary>
    /// Keys are port and color; the index is shown in hex and the payload through its own ToString.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "port" + "\"" + ":" + Index.ToString("X") + ",";
        text = text + "\"" + "color" + "\"" + ":" + Payload.ToString();
        text = text + "}";
        return text;
    }
}


/// <summary>
/// Carries a single DeviceType enum, so the whole record is as wide as EnumCodec encodes that
/// value.
/// </summary>
public class
    DeviceTypeMessage : IRecordSerializer
{
    private EnumCodec.DeviceType _deviceType;

    public EnumCodec.DeviceType Kind
    {
        get { return _deviceType; }
        set { _deviceType = value; }
    }

    public DeviceTypeMessage()
    {
    }

    public DeviceTypeMessage(EnumCodec.DeviceType kind)
    {
        _deviceType = kind;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The only field; the offset returned is the start offset plus the enum width.
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, Kind);
        return _cgen_offset;
    }

    public static DeviceTypeMessage FromBytes(byte[] _cgen_input)
    {
        return DeviceTypeMessage.FromBytesAt(_cgen_input, 0);
    }

    public static DeviceTypeMessage FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        DeviceTypeMessage _cgen_output_var = new DeviceTypeMessage();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out _deviceType);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += EnumCodec.GetDeviceTypeSize(Kind);
        return _cgen_length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "deviceType" + "\"" + ":\"" + Kind;
        text = text + "}";
        return text;
    }
}


/// <summary>
/// Adds no bytes of its own: serialize, deserialize and serialLength all delegate to the
/// DeviceFamilyMessage payload's WriteMatrix, ReadMatrix and MatrixLength.
/// </summary>
public class 
    ContainerMessage : IRecordSerializer
{
    private DeviceFamilyMessage _pListener;

    public DeviceFamilyMessage Payload
    {
        get { return _pListener; }
        set { _pListener = value; }
    }

    /// <summary>
    /// Creates a payload so FromBytesAt has an object for ReadMatrix to fill.
    /// </summary>
    public ContainerMessage()
    {
        _pListener = new DeviceFamilyMessage();
    }

    public ContainerMessage(DeviceFamilyMessage payload)
    {
        _pListener = payload;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Payload.WriteMatrix(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ContainerMessage FromBytes(byte[] _cgen_input)
    {
        return ContainerMessage.FromBytesAt(_cgen_input, 0);
    }

    public static ContainerMessage FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        ContainerMessage _cgen_output_var = new ContainerMessage();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Payload.ReadMatrix(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;

        // The length is exactly the payload's MatrixLength, since nothing else is written.
        _cgen_length += Payload.MatrixLength();
        return _cgen_length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "value" + "\"" + ":" + Payload.ToString();
        text = text + "}";
        return text;
    }
}

/// <summary>
/// Layout is a partition type enum followed by two 32-bit values, start address and then size; if
/// the enum were encoded in 1 byte the record would take 1 + 4 + 4 = 9 bytes.
/// </summary>
public class
    MemoryPartition : IRecordSerializer
{
    private EnumCodec.TMemoryPartionType _partitionType;
    private uint _startAddress;
    private uint _size;

    public EnumCodec.TMemoryPartionType PartitionType
    {
        get { return _partitionType; }
        set { _partitionType = value; }
    }
    public uint StartAddress
    {
        get { return _startAddress; }
        set { _startAddress = value; }
    }
    public uint Size
    {
        get { return _size; }
        set { _size = value; }
    }

    public MemoryPartition()
    {
    }

    public MemoryPartition(EnumCodec.TMemoryPartionType partitionType, uint startAddress, uint size)
    {
        _partitionType = partitionType;
        _startAddress = startAddress;
        _size = size;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    /// <summary>
    /// Type first, then StartAddress, then Size; swapping the two uint writes would still size
    /// correctly but swap the values on read.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteMemoryPartitionType(_cgen_dest, _cgen_offset, PartitionType);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, StartAddress);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Size);
        return _cgen_offset;
    }

    public static MemoryPartition FromBytes(byte[] _cgen_input)
    {
        return MemoryPartition.FromBytesAt(_cgen_input, 0);
    }

    public static MemoryPartition FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        MemoryPartition _cgen_output_var = new MemoryPartition();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadMemoryPartitionType(_cgen_src, _cgen_offset, out _partitionType);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _startAddress);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _size);
        return _cgen_offset;
    }

    /// <summary>
    /// Enum width for the current type plus 8 bytes for the two 32-bit fields.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += EnumCodec.SizeOfMemoryPartitionType(PartitionType);
        _cgen_length += 4;
        _cgen_length += 4;
        return _cgen_length;
    }

    /// <summary>
    /// Addresses and sizes are printed in decimal and the type by its enum name.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "partitionType" + "\"" + ":" + PartitionType + ",";
        text = text + "\"" + "startAddress" + "\"" + ":" + StartAddress.ToString("D") + ",";
        text = text + "\"" + "size" + "\"" + ":" + Size.ToString("D");
        text = text + "}";
        return text;
    }
}

/// <summary>
/// Layout is one count byte followed by that many MemoryPartition records, with no more than 8 ever
/// written or read.
/// </summary>
public class 
    MemoryPartitionTable : IRecordSerializer
{
    /// <summary>
    /// Sizes the default array; the loops below cap at the literal 8, which equals this value, so
    /// both must stay in step.
    /// </summary>
    public const uint MaxPartitions = 8;

    private byte _numPartions;
    private MemoryPartition[] _pMemoryPartions;

    public byte PartitionCount
    {
        get { return _numPartions; }
        set { _numPartions = value; }
    }
    public MemoryPartition[] Partitions
    {
        get { return _pMemoryPartions; }
        set { _pMemoryPartions = value; }
    }
    /// <summary>
    /// Fills all eight slots with empty partitions so deserialize can read into existing objects
    /// instead of null slots.
    /// </summary>
    public MemoryPartitionTable()
    {
        _pMemoryPartions = new MemoryPartition[MaxPartitions];
        for (int i = 0; i < Partitions.Length; ++i)
        {
            Partitions[i] = new MemoryPartition();
        }
    }

    /// <summary>
    /// The caller's array is used as given; it needs a non-null entry for each index below
    /// min(partitionCount, 8), since every loop reads Partitions[i] for those indexes.
    /// </summary>
    public MemoryPartitionTable(byte partitionCount, MemoryPartition[] partitions)
    {
        _numPartions = partitionCount;
        _pMemoryPartions = partitions;
    }

    public byte[] ToBytes()
    {
        byte[] toByteBuf = new byte[serialLength()];
        serialize(toByteBuf, 0);
        return toByteBuf;
    }

    /// <summary>
    /// The count byte is written as stored, then min(PartitionCount, 8) entries follow; deserialize
    /// applies the same cap, so a round trip stays aligned.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, PartitionCount);
        // Each partition continues from the offset the previous one returned, so entries sit back
        // to back with no padding.
        for (int i = 0; (i < PartitionCount && i < 8); ++i)
        {
            _cgen_offset = Partitions[i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static MemoryPartitionTable FromBytes(byte[] _cgen_input)
    {
        return MemoryPartitionTable.FromBytesAt(_cgen_input, 0);
    }

    public static MemoryPartitionTable FromBytesAt(byte[] _cgen_input, int _cgen_offset)
    {
        MemoryPartitionTable _cgen_output_var = new MemoryPartitionTable();
        _cgen_output_var.deserialize(_cgen_input, _cgen_offset);
        return _cgen_output_var;
    }

    /// <summary>
    /// The count read first decides how many entries follow; with a count of 3, slots 0 to 2 are
    /// overwritten and slots 3 to 7 keep their earlier contents.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _numPartions);
        for (int i = 0; (i < PartitionCount && i < 8); ++i)
        {
            // Reads into the existing MemoryPartition objects, so the slots must already be
            // populated, as the default constructor ensures.
            _cgen_offset = Partitions[i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// One byte for the count plus each counted partition's own length; a count of 0 gives 1, and
    /// two partitions of 9 bytes each give 19.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;

        _cgen_length += 1;
        for (int i = 0; (i < PartitionCount && i < 8); ++i)
        {
            _cgen_length += Partitions[i].serialLength();
        }
        return _cgen_length;
    }

    /// <summary>
    /// Lists only the counted entries with commas between them, and prints the count in hex, so 10
    /// appears as A.
    /// </summary>
    public override string ToString()
    {
        string text = "{";
        text = text + "\"" + "numPartions" + "\"" + ":" + PartitionCount.ToString("X") + ",";
        text = text + "\"" + "pMemoryPartions" + "\"" + ":[";
        string separator = "";
        for(int i = 0; i < PartitionCount && i < 8; ++i)
        {
            text = text + separator;
            text = text + Partitions[i].ToString();
            separator = ",";
        }
        text = text + "]";
        text = text + "}";
        return text;
    }
}
