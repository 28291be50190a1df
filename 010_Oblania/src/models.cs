/*
 * Lays out tagged records and message codes as bytes. SerialCodec and FotaCodec turn enum values
 * into fixed-width bytes, and SegmentInfo, SegmentLocation and ValuePayload write their fields in
 * a fixed order through those helpers and BigEndianCodec. Record4 writes a one-byte record type
 * and then exactly one of those three payloads, chosen by that type. Every Write and Read method
 * takes a buffer and an offset and returns the offset just past what it handled, so calls chain
 * field after field. SerializedSize must agree with WriteTo so that ToBytes allocates the exact
 * length.
 */
using System;

/// <summary>
/// Static helpers for the marker, record-type and segment-type codes; the instance constructor
/// holds no state.
/// </summary>
public class SerialCodec
{
    public enum RecordType : int
    {
        kRecordType_Invalid = 0,
        kRecordType_Data = 1,
        kRecordType_Entry = 2,
        kRecordType_End = 3
    }

    public enum SegmentType : int
    {
        kSegmentType_Invalid = 0,
        kSegmentType_Code = 1,
        kSegmentType_Data = 2,
        kSegmentType_XData = 3,
        kSegmentType_Idata = 4,
        kSegmentType_Bit = 5
    }

    /// <summary>
    /// Marker is stored as four bytes. Only Signature has a name, but any four-byte pattern reads
    /// back into this enum.
    /// </summary>
    public enum Marker : int
    {
        Signature = 2135507282
    }

    public SerialCodec()
    {
    }

    /// <summary>
    /// Builds the value most significant byte first, shifting the running total left eight bits for
    /// each byte, so bytes 01 02 03 04 give 0x01020304. Nothing here compares the result with
    /// Signature, so callers must check it themselves. Reading past the end of buffer throws
    /// IndexOutOfRangeException.
    /// </summary>
    static public int ReadMarker(byte[] buffer, int offset, out Marker value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        tmp_value = (tmp_value << 8) | buffer[offset + 1];
        tmp_value = (tmp_value << 8) | buffer[offset + 2];
        tmp_value = (tmp_value << 8) | buffer[offset + 3];
        value = (Marker)tmp_value;
        return offset + 4;
    }

    /// <summary>
    /// Mirrors ReadMarker: byte 0 gets bits 24–31 and byte 3 gets bits 0–7, so a value written here
    /// reads back unchanged.
    /// </summary>
    static public int WriteMarker(byte[] buffer, int offset, Marker value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value >> 24) & 0xFF);
        buffer[offset + 1] = (byte)((tmp_value >> 16) & 0xFF);
        buffer[offset + 2] = (byte)((tmp_value >>  8) & 0xFF);
        buffer[offset + 3] = (byte)((tmp_value      ) & 0xFF);
        return offset + 4;
    }

    /// <summary>
    /// Always four, whatever the value; the parameter keeps the same shape as the other size
    /// helpers.
    /// </summary>
    static public int MarkerSize(Marker value)
    {
        return 4;
    }

    /// <summary>
    /// Unlisted values return "Unknown" instead of throwing, so this can be used on input that has
    /// not been checked.
    /// </summary>
    static public string DescribeMarker(Marker value)
    {
        switch(value)
        {
        case Marker.Signature: return "Signature";
        default: return "Unknown";
        }
    }

    /// <summary>
    /// One byte becomes the code, so any value from 0 to 255 is accepted, including numbers with no
    /// enum member. Record4 treats those as carrying no payload.
    /// </summary>
    static public int ReadRecordType(byte[] buffer, int offset, out RecordType value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        value = (RecordType)tmp_value;
        return offset + 1;
    }

    /// <summary>
    /// Only the low eight bits survive, so a code of 258 would be written as 2; every defined
    /// member fits in one byte.
    /// </summary>
    static public int WriteRecordType(byte[] buffer, int offset, RecordType value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value      ) & 0xFF);
        return offset + 1;
    }

    static public int RecordTypeSize(RecordType value)
    {
        return 1;
    }

    static public string DescribeRecordType(RecordType value)
    {
        switch(value)
        {
        case RecordType.kRecordType_Invalid: return "Invalid";
        case RecordType.kRecordType_Data: return "Data";
        case RecordType.kRecordType_Entry: return "Entry";
        case RecordType.kRecordType_End: return "End";
        default: return "Unknown";
        }
    }

    /// <summary>
    /// Uses the same one-byte scheme as ReadRecordType. An undefined byte such as 9 comes back as
    /// an unnamed SegmentType, and DescribeSegmentType reports it as "Unknown".
    /// </summary>
    static public int ReadSegmentType(byte[] buffer, int offset, out SegmentType value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        value = (SegmentType)tmp_value;
        return offset + 1;
    }

    static public int WriteSegmentType(byte[] buffer, int offset, SegmentType value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value      ) & 0xFF);
        return offset + 1;
    }

    static public int SegmentTypeSize(SegmentType value)
    {
        return 1;
    }

    static public string DescribeSegmentType(SegmentType value)
    {
        switch(value)
        {
        case SegmentType.kSegmentType_Invalid: return "Invalid";
        case SegmentType.kSegmentType_Code: return "Code";
        case SegmentType.kSegmentType_Data: return "Data";
        case SegmentType.kSegmentType_XData: return "XData";
        case SegmentType.kSegmentType_Idata: return "Idata";
        case SegmentType.kSegmentType_Bit: return "Bit";
        default: return "Unknown";
        }
    }
}

/// <summary>
/// An eleven-byte segment header: the type byte, a two-byte Index, a four-byte Address and a
/// four-byte Size, in that order.
/// </summary>
public class SegmentInfo
{
    private SerialCodec.SegmentType _kind;
    private ushort _index;
    private uint _address;
    private uint _size;

    public SerialCodec.SegmentType Kind
    {
        get { return _kind; }
        set { _kind = value; }
    }

    public ushort Index
    {
        get { return _index; }
        set { _index = value; }
    }

    public uint Address
    {
        get { return _address; }
        set { _address = value; }
    }

    public uint Size
    {
        get { return _size; }
        set { _size = value; }
    }

    public SegmentInfo()
    {
    }

    public SegmentInfo(SerialCodec.SegmentType kind, ushort index, uint address, uint size) : this()
    {
        _kind = kind;
        _index = index;
        _address = address;
        _size = size;
    }

    /// <summary>
    /// Allocates exactly SerializedSize bytes, which works only while that count matches the bytes
    /// WriteTo emits.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerializedSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The field order here must match ReadFrom and SerializedSize. A new field has to go into all
    /// three at the same position.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = SerialCodec.WriteSegmentType(buffer, offset, Kind);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Index);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Address);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Size);
        return offset;
    }

    static public SegmentInfo FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }

    /// <summary>
    /// The offset past the record is dropped here. When several records sit back to back, call
    /// ReadFrom instead to get the next offset.
    /// </summary>
    static public SegmentInfo FromBytes(byte[] buffer, int offset)
    {
        SegmentInfo info = new SegmentInfo();
        info.ReadFrom(buffer, offset);
        return info;
    }

    /// <summary>
    /// Reads straight into the backing fields through out parameters. If a later read throws on a
    /// short buffer, the fields read before it have already been overwritten.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = SerialCodec.ReadSegmentType(buffer, offset, out _kind);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out _index);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out _address);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out _size);
        return offset;
    }

    /// <summary>
    /// Totals 1 + 2 + 4 + 4 = 11. The type byte's size comes from SegmentTypeSize, so it follows
    /// any change made there.
    /// </summary>
    public int SerializedSize()
    {
        int size = 0;
        size += SerialCodec.SegmentTypeSize(Kind);
        size += 2; // Index
        size += 4; // Address
        size += 4; // Size
        return size;
    }

    /// <summary>
    /// The labels differ from the property names: Index prints as padding, Address as base_addr and
    /// Size as byte_count, each in hexadecimal.
    /// </summary>
    public override string ToString()
    {
        string str = "{";
        str += " segType=";
        str += Kind;
        str += ",";
        str += " padding=";
        str += Index.ToString("X");
        str += ",";
        str += " base_addr=";
        str += Address.ToString("X");
        str += ",";
        str += " byte_count=";
        str += Size.ToString("X");
        str += " }";
        return str;
    }
}

/// <summary>
/// Five bytes: the four-byte Address comes first, then the segment-type byte. This is the reverse
/// of SegmentInfo, where the type byte leads.
/// </summary>
public class SegmentLocation
{
    private uint _address;
    private SerialCodec.SegmentType _kind;

    public uint Address
    {
        get { return _address; }
        set { _address = value; }
    }

    public SerialCodec.SegmentType Kind
    {
        get { return _kind; }
        set { _kind = value; }
    }

    public SegmentLocation()
    {
    }

    public SegmentLocation(uint address, SerialCodec.SegmentType kind) : this()
    {
        _address = address;
        _kind = kind;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerializedSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Address);
        offset = SerialCodec.WriteSegmentType(buffer, offset, Kind);
        return offset;
    }

    static public SegmentLocation FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }

    static public SegmentLocation FromBytes(byte[] buffer, int offset)
    {
        SegmentLocation info = new SegmentLocation();
        info.ReadFrom(buffer, offset);
        return info;
    }

    /// <summary>
    /// The order must match WriteTo, with the address before the kind.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out _address);
        offset = SerialCodec.ReadSegmentType(buffer, offset, out _kind);
        return offset;
    }

    /// <summary>
    /// Totals 4 + 1 = 5 bytes.
    /// </summary>
    public int SerializedSize()
    {
        int size = 0;
        size += 4; // Address
        size += SerialCodec.SegmentTypeSize(Kind);
        return size;
    }

    /// <summary>
    /// Address prints in hexadecimal. Kind prints as the enum member name, or as its number when
    /// the byte has no member.
    /// </summary>
    public override string ToString()
    {
        string str = "{";
        str += " base_addr=";
        str += Address.ToString("X");
        str += ",";
        str += " segType=";
        str += Kind;
        str += " }";
        return str;
    }
}

/// <summary>
/// A single four-byte value, which ToString labels checksum.
/// </summary>
public class ValuePayload
{
    private uint _value;

    public uint Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public ValuePayload()
    {
    }

    public ValuePayload(uint value) : this()
    {
        _value = value;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerializedSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Value);
        return offset;
    }

    static public ValuePayload FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }

    static public ValuePayload FromBytes(byte[] buffer, int offset)
    {
        ValuePayload info = new ValuePayload();
        info.ReadFrom(buffer, offset);
        return info;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out _value);
        return offset;
    }

    public int SerializedSize()
    {
        int size = 0;
        size += 4; // Value
        return size;
    }

    public override string ToString()
    {
        string str = "{";
        str += " checksum=";
        str += Value.ToString("X");
        str += " }";
        return str;
    }
}

/// <summary>
/// A tagged record. Kind picks which of Info, Location or Value goes on the wire, and the other two
/// are ignored for reading, writing and sizing.
/// </summary>
public class Record4
{
    private SerialCodec.RecordType _kind;
    /// <summary>
    /// All three payloads start as empty objects, so the one matching Kind is ready for ReadFrom
    /// without a null check. Each constructor replaces only one of them.
    /// </summary>
    private SegmentInfo _info = new SegmentInfo();
    private SegmentLocation _location = new SegmentLocation();
    private ValuePayload _value = new ValuePayload();

    public SerialCodec.RecordType Kind
    {
        get { return _kind; }
        set { _kind = value; }
    }

    public SegmentInfo Info
    {
        get { return _info; }
        set { _info = value; }
    }

    public SegmentLocation Location
    {
        get { return _location; }
        set { _location = value; }
    }

    public ValuePayload Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public Record4()
    {
    }

    /// <summary>
    /// The kind is stored as given. If it is not Data, the Info passed here is kept but never
    /// serialized.
    /// </summary>
    public Record4(SerialCodec.RecordType kind, SegmentInfo info) : this()
    {
        _kind = kind;
        _info = info;
    }

    public Record4(SerialCodec.RecordType kind, SegmentLocation location) : this()
    {
        _kind = kind;
        _location = location;
    }

    public Record4(SerialCodec.RecordType kind, ValuePayload value) : this()
    {
        _kind = kind;
        _value = value;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerializedSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Data writes Info, Entry writes Location and End writes Value; Invalid or any unlisted code
    /// writes only the type byte. The chosen payload must not be null, because its WriteTo is
    /// called directly.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = SerialCodec.WriteRecordType(buffer, offset, Kind);
        switch(Kind)
        {
        case SerialCodec.RecordType.kRecordType_Data: offset = Info.WriteTo(buffer, offset); break;
        case SerialCodec.RecordType.kRecordType_Entry: offset = Location.WriteTo(buffer, offset); break;
        case SerialCodec.RecordType.kRecordType_End: offset = Value.WriteTo(buffer, offset); break;
        }
        return offset;
    }

    static public Record4 FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }

    static public Record4 FromBytes(byte[] buffer, int offset)
    {
        Record4 info = new Record4();
        info.ReadFrom(buffer, offset);
        return info;
    }

    /// <summary>
    /// Kind is read first and decides how many more bytes are consumed. An unknown type byte
    /// consumes just that one byte, so the returned offset points at whatever follows it.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = SerialCodec.ReadRecordType(buffer, offset, out _kind);
        switch(Kind)
        {
        case SerialCodec.RecordType.kRecordType_Data: offset = Info.ReadFrom(buffer, offset); break;
        case SerialCodec.RecordType.kRecordType_Entry: offset = Location.ReadFrom(buffer, offset); break;
        case SerialCodec.RecordType.kRecordType_End: offset = Value.ReadFrom(buffer, offset); break;
        }
        return offset;
    }

    /// <summary>
    /// The totals are Data 1 + 11 = 12, Entry 1 + 5 = 6, End 1 + 4 = 5, and 1 for anything else.
    /// </summary>
    public int SerializedSize()
    {
        int size = 0;
        size += SerialCodec.RecordTypeSize(Kind);
        switch(Kind)
        {
        case SerialCodec.RecordType.kRecordType_Data: size += Info.SerializedSize(); break;
        case SerialCodec.RecordType.kRecordType_Entry: size += Location.SerializedSize(); break;
        case SerialCodec.RecordType.kRecordType_End: size += Value.SerializedSize(); break;
        }
        return size;
    }

    /// <summary>
    /// Only the payload that matches Kind is printed, using that payload's own ToString.
    /// </summary>
    public override string ToString()
    {
        string str = "{";
        str += " recordType=";
        str += Kind;
        str += ",";
        switch(Kind)
        {
        case SerialCodec.RecordType.kRecordType_Data: str += " recordData=" + Info.ToString(); break;
        case SerialCodec.RecordType.kRecordType_Entry: str += " recordEntry=" + Location.ToString(); break;
        case SerialCodec.RecordType.kRecordType_End: str += " recordEnd=" + Value.ToString(); break;
        }
        str += " }";
        return str;
    }
}

/// <summary>
/// Static one-byte codecs for the message, response-type and response-code enums; none of them hold
/// state.
/// </summary>
public class FotaCodec
{
    /// <summary>
    /// Numbered 0 to 8, each stored as one byte.
    /// </summary>
    public enum FotaMessage : int
    {
        kMessageType_Begin = 0,
        kMessageType_ProgramChunk = 1,
        kMessageType_Finish = 2,
        kMessageType_Cancel = 3,
        kMessageType_Begin2 = 4,
        kMessageType_EraseRegion = 5,
        kMessageType_GetVersion = 6,
        kMessageType_Relay = 7,
        kMessageType_RelayQuery = 8
    }

    public enum FotaRespCode : int
    {
        kResponseType_OK = 0,
        kResponseType_ChecksumError = 1,
        kResponseType_UpdateInProgressError = 2,
        kResponseType_UpdateNotInProgressError = 3,
        kResponseType_InvalidAddrError = 4,
        kResponseType_UnknownMessageError = 5,
        kResponseType_BadImageCrc = 6
    }

    /// <summary>
    /// FotaRespType reuses the numbers from 0 upward that FotaMessage also uses. A lone byte
    /// therefore means nothing until the caller knows which reader applies and calls the matching
    /// one.
    /// </summary>
    public enum FotaRespType : int
    {
        kMessageType_BeginCnf = 0,
        kMessageType_FinishCnf = 1,
        kMessageType_Error = 2,
        kMessageType_ChunkRequest = 3,
        kMessageType_Beacon_KL15 = 4,
        kMessageType_EraseCnf = 5,
        kMessageType_VersionResponse = 6,
        kMessageType_Beacon_EFM32 = 7,
        kMessageType_RelayResponse = 8,
        kMessageType_Beacon_EFM32_HighVoltage = 9
    }

    public FotaCodec()
    {
    }

    /// <summary>
    /// Any byte from 0 to 255 becomes a FotaRespType. Values of 10 and above have no member, and
    /// DescribeFotaRespType returns "Unknown" for them.
    /// </summary>
    static public int ReadFotaRespType(byte[] buffer, int offset, out FotaRespType value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        value = (FotaRespType)tmp_value;
        return offset + 1;
    }

    static public int WriteFotaRespType(byte[] buffer, int offset, FotaRespType value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value      ) & 0xFF);
        return offset + 1;
    }

    static public int FotaRespTypeSize(FotaRespType value)
    {
        return 1;
    }

    static public string DescribeFotaRespType(FotaRespType value)
    {
        switch(value)
        {
        case FotaRespType.kMessageType_BeginCnf: return "BeginCnf";
        case FotaRespType.kMessageType_FinishCnf: return "FinishCnf";
        case FotaRespType.kMessageType_Error: return "Error";
        case FotaRespType.kMessageType_ChunkRequest: return "ChunkRequest";
        case FotaRespType.kMessageType_Beacon_KL15: return "Beacon_KL15";
        case FotaRespType.kMessageType_EraseCnf: return "EraseCnf";
        case FotaRespType.kMessageType_VersionResponse: return "VersionResponse";
        case FotaRespType.kMessageType_Beacon_EFM32: return "Beacon_EFM32";
        case FotaRespType.kMessageType_RelayResponse: return "RelayResponse";
        case FotaRespType.kMessageType_Beacon_EFM32_HighVoltage: return "Beacon_EFM32_HighVoltage";
        default: return "Unknown";
        }
    }

    static public int ReadFotaMessage(byte[] buffer, int offset, out FotaMessage value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        value = (FotaMessage)tmp_value;
        return offset + 1;
    }

    /// <summary>
    /// Keeps only the low eight bits; all nine members fit.
    /// </summary>
    static public int WriteFotaMessage(byte[] buffer, int offset, FotaMessage value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value      ) & 0xFF);
        return offset + 1;
    }

    static public int FotaMessageSize(FotaMessage value)
    {
        return 1;
    }

    static public string DescribeFotaMessage(FotaMessage value)
    {
        switch(value)
        {
        case FotaMessage.kMessageType_Begin: return "Begin";
        case FotaMessage.kMessageType_ProgramChunk: return "ProgramChunk";
        case FotaMessage.kMessageType_Finish: return "Finish";
        case FotaMessage.kMessageType_Cancel: return "Cancel";
        case FotaMessage.kMessageType_Begin2: return "Begin2";
        case FotaMessage.kMessageType_EraseRegion: return "EraseRegion";
        case FotaMessage.kMessageType_GetVersion: return "GetVersion";
        case FotaMessage.kMessageType_Relay: return "Relay";
        case FotaMessage.kMessageType_RelayQuery: return "RelayQuery";
        default: return "Unknown";
        }
    }

    /// <summary>
    /// Uses the same one-byte read; codes of 7 and above have no member.
    /// </summary>
    static public int ReadFotaRespCode(byte[] buffer, int offset, out FotaRespCode value)
    {
        uint tmp_value = 0;
        tmp_value = (tmp_value << 8) | buffer[offset + 0];
        value = (FotaRespCode)tmp_value;
        return offset + 1;
    }

    static public int WriteFotaRespCode(byte[] buffer, int offset, FotaRespCode value)
    {
        uint tmp_value = (uint)value;
        buffer[offset + 0] = (byte)((tmp_value      ) & 0xFF);
        return offset + 1;
    }

    static public int FotaRespCodeSize(FotaRespCode value)
    {
        return 1;
    }

    /// <summary>
    /// Maps each code to a short name; unlisted values return "Unknown".
    /// </summary>
    static public string DescribeFotaRespCode(FotaRespCode value)
    {
        switch(value)
        {
        case FotaRespCode.kResponseType_OK: return "OK";
        case FotaRespCode.kResponseType_ChecksumError: return "ChecksumError";
        case FotaRespCode.kResponseType_UpdateInProgressError: return "UpdateInProgressError";
        case FotaRespCode.kResponseType_UpdateNotInProgressError: return "UpdateNotInProgressError";
        case FotaRespCode.kResponseType_InvalidAddrError: return "InvalidAddrError";
        case FotaRespCode.kResponseType_UnknownMessageError: return "UnknownMessageError";
        case FotaRespCode.kResponseType_BadImageCrc: return "BadImageCrc";
        default: return "Unknown";
        }
    }
}
