/*
 * Defines records that write their fields in a fixed order into a byte array at a given offset,
 * read them back in the same order, and compute their encoded size in advance. Each serialize or
 * deserialize call returns the offset just past the bytes it handled, so calls chain into one
 * another when records nest. ToBytes (named serialize() in OblaniaStatusResponsePayload) asks
 * serialLength for the size, allocates exactly that many bytes, and encodes from offset 0.
 * FromBytes and FromBytesAt build a default instance and fill it in place. Variable-length arrays
 * are written as a count field followed by at most a fixed capacity of elements, and serialLength
 * applies the same cap.
 */
using System;
using System.Text;

/// <summary>
/// Holds up to four channels, each with a 16-bit level, a 16-bit delay and one
/// LegacyEnableStateThird entry. On the wire they appear as a count byte, then all levels, then all
/// delays, then all entries.
/// </summary>
public class ChannelBlock : IRecordSerializer
    {
    /// <summary>
    /// The constructor and the encode, decode, size and text loops use the literal 4, not these
    /// constants. Changing a constant alone therefore leaves the capacity at 4.
    /// </summary>
    public const uint MaxSlots = 4;
    public const uint MaxGroups = 4;
    public const uint MaxEntries = 4;


    /// <summary>
    /// Sets how many elements of each array are encoded, decoded, sized and printed. Every loop
    /// caps it at 4, so values 4 to 255 all act as 4.
    /// </summary>
    private byte channelCount;

    private ushort[] levels;
    private ushort[] delays;
    private LegacyEnableStateThird[] entries;

    public byte ChannelCount { get { return channelCount; } set { this.channelCount = value; } }
    public ushort[] Levels { get { return levels; } set { this.levels = value; } }
    public ushort[] Delays { get { return delays; } set { this.delays = value; } }
    public LegacyEnableStateThird[] Entries { get { return entries; } set { this.entries = value; } }
    /// <summary>
    /// Allocates every array at full capacity and fills Entries with new objects. deserialize
    /// writes into existing slots and calls deserialize on each entry, so FromBytesAt relies on
    /// this constructor.
    /// </summary>
    public ChannelBlock()
        {
        this.levels = new ushort[4];
        this.delays = new ushort[4];
        this.entries = new LegacyEnableStateThird[4];
        { for (int i = 0; i < this.Entries.Length; i++) this.Entries[i] = new LegacyEnableStateThird(); }
        }

    /// <summary>
    /// Stores the given arrays as they are. Each array must hold at least min(channelCount, 4)
    /// elements, or serialize, serialLength and ToString will index past its end.
    /// </summary>
    public ChannelBlock(byte channelCount, ushort[] levels, ushort[] delays, LegacyEnableStateThird[] entries)
        {
        this.channelCount = channelCount;
        this.levels = levels;
        this.delays = delays;
        this.entries = entries;
        }

    /// <summary>
    /// The buffer is sized by serialLength and filled by serialize. Both must count the same bytes
    /// for the result to be exactly full.
    /// </summary>
    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    /// <summary>
    /// Writes the count byte, then the levels, delays and entries, with each group cut to
    /// min(ChannelCount, 4) elements. For ChannelCount 3 that is 1 + 3×2 + 3×2 bytes, followed by
    /// three entries.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        // The count is written unclamped. With ChannelCount 6 the byte 6 goes out but only four
        // elements of each group follow. The reader applies the same cap, so it consumes exactly
        // what was written.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.ChannelCount);
        
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.Levels[i]); }
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.Delays[i]); }
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = this.Entries[i].serialize(_cgen_dest, _cgen_offset); }
        return _cgen_offset;
        }

    /// <summary>
    /// Decodes from the start of the buffer. The end offset is dropped, so callers that need the
    /// number of bytes consumed use deserialize or serialLength instead.
    /// </summary>
    public static ChannelBlock FromBytes(byte[] buffer)
        {
        return ChannelBlock.FromBytesAt(buffer, 0);
        }

    /// <summary>
    /// A fresh default instance is used, so every array already has four slots before decoding
    /// begins.
    /// </summary>
    public static ChannelBlock FromBytesAt(byte[] buffer, int offset)
        {
        ChannelBlock rd_obj = new ChannelBlock();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    /// <summary>
    /// Reads fields in the same order serialize writes them. Slots at or beyond the decoded count
    /// are not touched and keep whatever they held before.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.channelCount);
        
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.levels[i]); }
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.delays[i]); }
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) _cgen_offset = this.Entries[i].deserialize(_cgen_src, _cgen_offset); }
        return _cgen_offset;
        }
    /// <summary>
    /// Mirrors serialize. It counts 1 count byte, 2 bytes per level, 2 bytes per delay, and each
    /// entry's own length, all capped at four elements. With ChannelCount 2 and entries of 3 bytes
    /// each, the result is 1 + 4 + 4 + 6 = 15.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += 1;
        _cgen_size_ += (int)Math.Min((int)this.ChannelCount, 4) * 2;
        _cgen_size_ += (int)Math.Min((int)this.ChannelCount, 4) * 2;
        for (int _cgen_i = 0; _cgen_i < this.ChannelCount && _cgen_i < 4; _cgen_i++) _cgen_size_ += this.Entries[_cgen_i].serialLength();
        return _cgen_size_ ;
        }

    /// <summary>
    /// Builds the text from strings fetched by numeric key from StringLookup: a field label, then
    /// the value formatted with a format string that is also looked up. The arrays are printed only
    /// up to the capped count.
    /// </summary>
    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22156);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.ChannelCount.ToString(StringLookup.GetString(23495));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(21687);
        // The separator starts as one looked-up string and switches after the first element to the
        // string also used between fields. Elements are therefore joined without a leading copy of
        // that field separator.
        string _cgen_sep0 = StringLookup.GetString(23497);
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) { _cgen_rv_ += _cgen_sep0;
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Levels[i].ToString(StringLookup.GetString(23325)); _cgen_sep0 = StringLookup.GetString(23589); } }
        _cgen_rv_ += StringLookup.GetString(23479);
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(21735);
        string _cgen_sep1 = StringLookup.GetString(23497);
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) { _cgen_rv_ += _cgen_sep1;
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Delays[i].ToString(StringLookup.GetString(23325)); _cgen_sep1 = StringLookup.GetString(23589); } }
        _cgen_rv_ += StringLookup.GetString(23479);
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22241);
        string _cgen_sep2 = StringLookup.GetString(23497);
        { for (int i = 0; i < this.ChannelCount && i < 4; i++) { _cgen_rv_ += _cgen_sep2;
        _cgen_rv_ += this.Entries[i].ToString(); _cgen_sep2 = StringLookup.GetString(23589); } }
        _cgen_rv_ += StringLookup.GetString(23479);
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// A block of up to 256 raw bytes, preceded on the wire by a 16-bit length.
/// </summary>
public class DataChunk : IRecordSerializer
    {
    public const uint MaxDataLength = 256;


    private ushort dataLength;

    private byte[] data;

    public ushort DataLength { get { return dataLength; } set { this.dataLength = value; } }
    public byte[] Data { get { return data; } set { this.data = value; } }
    /// <summary>
    /// The default 256-byte array gives deserialize room for the largest capped length.
    /// </summary>
    public DataChunk()
        {
        this.data = new byte[256];
        }

    public DataChunk(ushort dataLength, byte[] data)
        {
        this.dataLength = dataLength;
        this.data = data;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    /// <summary>
    /// Writes DataLength unclamped, then min(DataLength, 256) bytes. For DataLength 300 the header
    /// says 300, 256 bytes follow, and 258 bytes are used in total.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.DataLength);
        
        { for (int i = 0; i < this.DataLength && i < 256; i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Data[i]); }
        return _cgen_offset;
        }

    public static DataChunk FromBytes(byte[] buffer)
        {
        return DataChunk.FromBytesAt(buffer, 0);
        }

    public static DataChunk FromBytesAt(byte[] buffer, int offset)
        {
        DataChunk rd_obj = new DataChunk();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    /// <summary>
    /// Reads the length and then up to 256 bytes into the existing Data array. A length of 0 reads
    /// only the 2-byte header.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dataLength);
        
        { for (int i = 0; i < this.DataLength && i < 256; i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.Data[i]); }
        return _cgen_offset;
        }
    /// <summary>
    /// Header of 2 plus the capped byte count. Math.Min here compares against MaxDataLength,
    /// whereas the loops use the literal 256.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += 2;
        _cgen_size_ += (int)Math.Min(this.DataLength, MaxDataLength);
        return _cgen_size_ ;
        }

    /// <summary>
    /// Prints the length and every byte up to the same 256 cap, joined with the separator scheme
    /// used in ChannelBlock.
    /// </summary>
    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22143);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.DataLength.ToString(StringLookup.GetString(23325));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22051);
        string _cgen_sep0 = StringLookup.GetString(23497);
        { for (int i = 0; i < this.DataLength && i < 256; i++) { _cgen_rv_ += _cgen_sep0;
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Data[i].ToString(StringLookup.GetString(23495)); _cgen_sep0 = StringLookup.GetString(23589); } }
        _cgen_rv_ += StringLookup.GetString(23479);
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// Its encoded form is empty. serialize writes nothing, deserialize reads nothing, and both return
/// the offset they were given.
/// </summary>
public class CounterPayload : IRecordSerializer
    {


    private int counter;

    public int Counter { get { return counter; } set { this.counter = value; } }
    public CounterPayload()
        {
        }


    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        
        return _cgen_offset;
        }

    public static CounterPayload FromBytes(byte[] buffer)
        {
        return CounterPayload.FromBytesAt(buffer, 0);
        }

    public static CounterPayload FromBytesAt(byte[] buffer, int offset)
        {
        CounterPayload rd_obj = new CounterPayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        
        return _cgen_offset;
        }
    /// <summary>
    /// Returns 0 to match serialize, so ToBytes yields an empty array.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        return _cgen_size_ ;
        }

    /// <summary>
    /// Prints only the opening and closing strings, with no field text between them.
    /// </summary>
    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// An opcode encoded through EnumCodec, a one-byte length, and up to 200 payload bytes.
/// </summary>
public class GenericDiagnosticPayload : IRecordSerializer
    {
    public const uint MaxPayloadLength = 200;


    private EnumCodec.TGenericDiagnosticOpcode opcode;
    private byte payloadLength;

    private byte[] payload;

    public EnumCodec.TGenericDiagnosticOpcode Opcode { get { return opcode; } set { this.opcode = value; } }
    public byte PayloadLength { get { return payloadLength; } set { this.payloadLength = value; } }
    public byte[] Payload { get { return payload; } set { this.payload = value; } }
    public GenericDiagnosticPayload()
        {
        this.payload = new byte[200];
        }

    public GenericDiagnosticPayload(EnumCodec.TGenericDiagnosticOpcode opcode, byte payloadLength, byte[] payload)
        {
        this.opcode = opcode;
        this.payloadLength = payloadLength;
        this.payload = payload;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    /// <summary>
    /// The opcode's byte count comes from EnumCodec. The length byte can reach 255 but at most 200
    /// bytes follow. With PayloadLength 250, the byte 250 is written and then 200 payload bytes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.WriteGenericDiagnosticOpcode(_cgen_dest, _cgen_offset, (EnumCodec.TGenericDiagnosticOpcode)this.Opcode);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.PayloadLength);
        
        { for (int i = 0; i < this.PayloadLength && i < 200; i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Payload[i]); }
        return _cgen_offset;
        }

    public static GenericDiagnosticPayload FromBytes(byte[] buffer)
        {
        return GenericDiagnosticPayload.FromBytesAt(buffer, 0);
        }

    public static GenericDiagnosticPayload FromBytesAt(byte[] buffer, int offset)
        {
        GenericDiagnosticPayload rd_obj = new GenericDiagnosticPayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    /// <summary>
    /// Fields are read in write order. The opcode must be decoded first because its encoded size
    /// decides where the length byte sits.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.ReadGenericDiagnosticOpcode(_cgen_src, _cgen_offset, out this.opcode);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.payloadLength);
        
        { for (int i = 0; i < this.PayloadLength && i < 200; i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.Payload[i]); }
        return _cgen_offset;
        }
    /// <summary>
    /// The opcode size is asked of EnumCodec for the current value rather than fixed. Add 1 for the
    /// length byte and min(PayloadLength, 200) for the data.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += EnumCodec.GetGenericDiagnosticOpcodeLength(this.Opcode);
        _cgen_size_ += 1;
        _cgen_size_ += (int)Math.Min(this.PayloadLength, MaxPayloadLength);
        return _cgen_size_ ;
        }

    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(23612);
        _cgen_rv_ += ((EnumCodec.TGenericDiagnosticOpcode)this.Opcode).ToString();
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22143);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.PayloadLength.ToString(StringLookup.GetString(23495));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22051);
        string _cgen_sep0 = StringLookup.GetString(23497);
        { for (int i = 0; i < this.PayloadLength && i < 200; i++) { _cgen_rv_ += _cgen_sep0;
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Payload[i].ToString(StringLookup.GetString(23495)); _cgen_sep0 = StringLookup.GetString(23589); } }
        _cgen_rv_ += StringLookup.GetString(23479);
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// Wraps one DeviceEntry2 and hands encoding, decoding and sizing to its WriteTo, ReadFrom and
/// GetSize.
/// </summary>
public class EmbeddedPayload : IRecordSerializer
    {


    private DeviceEntry2 extended;

    public DeviceEntry2 Extended { get { return extended; } set { this.extended = value; } }
    /// <summary>
    /// Creates the DeviceEntry2 up front so deserialize has an object to read into.
    /// </summary>
    public EmbeddedPayload()
        {
        this.extended = new DeviceEntry2();
        }

    public EmbeddedPayload(DeviceEntry2 extended)
        {
        this.extended = extended;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = this.Extended.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
        }

    public static EmbeddedPayload FromBytes(byte[] buffer)
        {
        return EmbeddedPayload.FromBytesAt(buffer, 0);
        }

    public static EmbeddedPayload FromBytesAt(byte[] buffer, int offset)
        {
        EmbeddedPayload rd_obj = new EmbeddedPayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = this.Extended.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
        }
    /// <summary>
    /// The buffer ToBytes allocates is exactly as large as GetSize reports, so GetSize and WriteTo
    /// must agree.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += this.Extended.GetSize();
        return _cgen_size_ ;
        }

    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(23471);
        _cgen_rv_ += this.Extended.ToString();
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// Carries a single firmware status value. Its write, read and size are all handled by EnumCodec.
/// </summary>
public class UpgradeTargetFirmwareStatusPayload : IRecordSerializer
    {


    private EnumCodec.UpgradeTargetFirmwareStatus firmwareStatus;

    public EnumCodec.UpgradeTargetFirmwareStatus FirmwareStatus { get { return firmwareStatus; } set { this.firmwareStatus = value; } }
    public UpgradeTargetFirmwareStatusPayload()
        {
        }

    public UpgradeTargetFirmwareStatusPayload(EnumCodec.UpgradeTargetFirmwareStatus firmwareStatus)
        {
        this.firmwareStatus = firmwareStatus;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.WriteUpgradeTargetFirmwareStatus(_cgen_dest, _cgen_offset, (EnumCodec.UpgradeTargetFirmwareStatus)this.FirmwareStatus);
        return _cgen_offset;
        }

    public static UpgradeTargetFirmwareStatusPayload FromBytes(byte[] buffer)
        {
        return UpgradeTargetFirmwareStatusPayload.FromBytesAt(buffer, 0);
        }

    public static UpgradeTargetFirmwareStatusPayload FromBytesAt(byte[] buffer, int offset)
        {
        UpgradeTargetFirmwareStatusPayload rd_obj = new UpgradeTargetFirmwareStatusPayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.ReadUpgradeTargetFirmwareStatus(_cgen_src, _cgen_offset, out this.firmwareStatus);
        return _cgen_offset;
        }
    /// <summary>
    /// Size depends on the status value passed in, as reported by EnumCodec.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += EnumCodec.SizeOfUpgradeTargetFirmwareStatus(this.FirmwareStatus);
        return _cgen_size_ ;
        }

    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22384);
        _cgen_rv_ += ((EnumCodec.UpgradeTargetFirmwareStatus)this.FirmwareStatus).ToString();
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
namespace Oblania.Generated
{
/// <summary>
/// Encodes an OblaniaStatus record, then a payload type tag, then only the payload that tag
/// selects. There is no length field, so a reader must know every tag to find where the record
/// ends.
/// </summary>
public class OblaniaStatusResponsePayload : IRecordSerializer
    {
    private OblaniaStatus _status;
    private  EnumCodec.OblaniaStatusPayloadType _payloadType;
    private UpgradeTargetFirmwareStatusPayload _upgradeTargetFirmwareStatus;

    public OblaniaStatus status { get { return _status; } set { this._status = value; } }
    public  EnumCodec.OblaniaStatusPayloadType payloadType { get { return _payloadType; } set { this._payloadType = value; } }
    public UpgradeTargetFirmwareStatusPayload upgradeTargetFirmwareStatus { get { return _upgradeTargetFirmwareStatus; } set { this._upgradeTargetFirmwareStatus = value; } }
    /// <summary>
    /// Creates the status and the firmware-status branch so deserialize can read into them. The tag
    /// keeps its enum default until it is set or decoded.
    /// </summary>
    public OblaniaStatusResponsePayload()
        {
        _status = new OblaniaStatus();
        _upgradeTargetFirmwareStatus = new UpgradeTargetFirmwareStatusPayload();
        }

    /// <summary>
    /// Stores the references as given. status must not be null, and upgradeTargetFirmwareStatus
    /// must not be null when payloadType selects it.
    /// </summary>
    public OblaniaStatusResponsePayload(OblaniaStatus status,  EnumCodec.OblaniaStatusPayloadType payloadType, UpgradeTargetFirmwareStatusPayload upgradeTargetFirmwareStatus)
        {
        _status = status;
        _payloadType = payloadType;
        _upgradeTargetFirmwareStatus = upgradeTargetFirmwareStatus;
        }

    /// <summary>
    /// Plays the role that ToBytes plays in the other records. It is an overload of the
    /// offset-based serialize below.
    /// </summary>
    public byte[] serialize()
        {
         byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
         _cgen_offset = this.status.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteOblaniaStatusPayloadType(_cgen_dest, _cgen_offset, (EnumCodec.OblaniaStatusPayloadType)this.payloadType);
        // Only the firmware-status tag writes a body. Any other tag value leaves the record ending
        // right after the tag.
        switch (this.payloadType) /* union, no length field */
            {
            case EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus:
            _cgen_offset = this.upgradeTargetFirmwareStatus.serialize(_cgen_dest, _cgen_offset);
            break;

            }
        return _cgen_offset;
        }

    /// <summary>
    /// Decodes from offset 0 and returns a new instance. This differs from the instance
    /// deserialize, which fills an existing object and returns an offset.
    /// </summary>
    public static OblaniaStatusResponsePayload deserialize(byte[] _cgen_src)
        {
         return OblaniaStatusResponsePayload.deserialize_in(_cgen_src, 0);
        }

    public static OblaniaStatusResponsePayload deserialize_in(byte[] _cgen_src, int _cgen_offset)
        {
         OblaniaStatusResponsePayload rd_obj = new OblaniaStatusResponsePayload();
        rd_obj.deserialize(_cgen_src, _cgen_offset);
        return rd_obj;
        }

    /// <summary>
    /// Status comes first, then the tag; the tag then decides whether a firmware-status body is
    /// read. For other tags the branch object keeps its default contents.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
         _cgen_offset = this.status.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadOblaniaStatusPayloadType(_cgen_src, _cgen_offset, out this._payloadType);
        switch (this.payloadType) /* union, no length field */
            {
            case EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus:
            _cgen_offset = this.upgradeTargetFirmwareStatus.deserialize(_cgen_src, _cgen_offset);
            break;

            }
        return _cgen_offset;
        }
    public int serialLength()
        {
        int _cgen_size_ = 0;
        {
        /* struct member, no union or array */
        _cgen_size_ += this.status.serialLength();
         }
        _cgen_size_ += EnumCodec.SizeOfOblaniaStatusPayloadType(this.payloadType);
        // Uses the same switch as serialize so the computed size covers exactly the branch that
        // will be written.
        switch (this.payloadType) /* union, no length field */
            {
            case EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus:
            _cgen_size_ += this.upgradeTargetFirmwareStatus.serialLength();
            break;

            }
        return _cgen_size_ ;
        }

    /// <summary>
    /// Prints the status, the tag, and the selected branch, the branch only when the tag chooses
    /// it.
    /// </summary>
    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22354);
        _cgen_rv_ += this.status.ToString();
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22363);
        _cgen_rv_ += ((EnumCodec.OblaniaStatusPayloadType)this.payloadType).ToString();
        _cgen_rv_ += StringLookup.GetString(23589);
        switch ((EnumCodec.OblaniaStatusPayloadType)this.payloadType)
            {
            case EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus:
            _cgen_rv_ += StringLookup.GetString(22384);
            _cgen_rv_ += this.upgradeTargetFirmwareStatus.ToString();
            break;

            }
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
}
/// <summary>
/// Wraps a MasterSetting and hands the work to its SerializeTo, ReadFrom and GetSerializedSize,
/// which must agree on byte count.
/// </summary>
public class NestedStatePayload : IRecordSerializer
    {


    private MasterSetting configuration;

    public MasterSetting Configuration { get { return configuration; } set { this.configuration = value; } }
    /// <summary>
    /// Creates the MasterSetting so deserialize has an object to read into.
    /// </summary>
    public NestedStatePayload()
        {
        this.configuration = new MasterSetting();
        }

    public NestedStatePayload(MasterSetting configuration)
        {
        this.configuration = configuration;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = this.Configuration.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
        }

    public static NestedStatePayload FromBytes(byte[] buffer)
        {
        return NestedStatePayload.FromBytesAt(buffer, 0);
        }

    public static NestedStatePayload FromBytesAt(byte[] buffer, int offset)
        {
        NestedStatePayload rd_obj = new NestedStatePayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = this.Configuration.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
        }
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += this.Configuration.GetSerializedSize();
        return _cgen_size_ ;
        }

    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22058);
        _cgen_rv_ += this.Configuration.ToString();
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
/// <summary>
/// A fixed sequence of fade parameters: an encoded fade type, a signed 32-bit level, a 32-bit
/// duration, a step count byte, a 32-bit delay, and encoded options.
/// </summary>
public class FaderCommandPayload : IRecordSerializer
    {


    private EnumCodec.TFadeValueType fadeType;
    private int level;
    private uint duration;
    private byte steps;
    private uint delay;

    private EnumCodec.EFaderCommandOptions options;

    public EnumCodec.TFadeValueType FadeType { get { return fadeType; } set { this.fadeType = value; } }
    public int Level { get { return level; } set { this.level = value; } }
    public uint Duration { get { return duration; } set { this.duration = value; } }
    public byte Steps { get { return steps; } set { this.steps = value; } }
    public uint Delay { get { return delay; } set { this.delay = value; } }
    public EnumCodec.EFaderCommandOptions Options { get { return options; } set { this.options = value; } }
    public FaderCommandPayload()
        {
        }

    public FaderCommandPayload(EnumCodec.TFadeValueType fadeType, int level, uint duration, byte steps, uint delay, EnumCodec.EFaderCommandOptions options)
        {
        this.fadeType = fadeType;
        this.level = level;
        this.duration = duration;
        this.steps = steps;
        this.delay = delay;
        this.options = options;
        }

    public byte[] ToBytes()
        {
        byte[] __cgen_buffer = new byte[this.serialLength()];
        this.serialize(__cgen_buffer, 0);
        return __cgen_buffer;
        }

    /// <summary>
    /// The order here is the wire layout. deserialize must read in exactly this order, or every
    /// later field will be read from the wrong offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.WriteFadeValueType(_cgen_dest, _cgen_offset, (EnumCodec.TFadeValueType)this.FadeType);
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, (int)this.Level);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (uint)this.Duration);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Steps);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (uint)this.Delay);
        _cgen_offset = EnumCodec.WriteEFaderCommandOptions(_cgen_dest, _cgen_offset, (EnumCodec.EFaderCommandOptions)this.Options);
        return _cgen_offset;
        }

    public static FaderCommandPayload FromBytes(byte[] buffer)
        {
        return FaderCommandPayload.FromBytesAt(buffer, 0);
        }

    public static FaderCommandPayload FromBytesAt(byte[] buffer, int offset)
        {
        FaderCommandPayload rd_obj = new FaderCommandPayload();
        rd_obj.deserialize(buffer, offset);
        return rd_obj;
        }

    /// <summary>
    /// Mirrors serialize field by field. The fade type is read first, so its encoded size moves the
    /// offset for the level.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
        {
        _cgen_offset = EnumCodec.ReadFadeValueType(_cgen_src, _cgen_offset, out this.fadeType);
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out this.level);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.duration);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.steps);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.delay);
        _cgen_offset = EnumCodec.ReadEFaderCommandOptions(_cgen_src, _cgen_offset, out this.options);
        return _cgen_offset;
        }
    /// <summary>
    /// The fixed fields add up to 4 + 4 + 1 + 4 = 13 bytes. The two enum sizes come from EnumCodec,
    /// so if each took 1 byte the total would be 15.
    /// </summary>
    public int serialLength()
        {
        int _cgen_size_ = 0;
        _cgen_size_ += EnumCodec.GetFadeValueTypeSize(this.FadeType);
        _cgen_size_ += 4;
        _cgen_size_ += 4;
        _cgen_size_ += 1;
        _cgen_size_ += 4;
        _cgen_size_ += EnumCodec.GetEFaderCommandOptionsSize(this.Options);
        return _cgen_size_ ;
        }

    /// <summary>
    /// Enums are printed by name, the level in default decimal, and duration, steps and delay with
    /// looked-up format strings.
    /// </summary>
    public override string ToString()
        {
        string _cgen_rv_ = StringLookup.GetString(23614);
        _cgen_rv_ += StringLookup.GetString(22349);
        _cgen_rv_ += ((EnumCodec.TFadeValueType)this.FadeType).ToString();
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22323);
        _cgen_rv_ += this.Level.ToString();
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22331);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Duration.ToString(StringLookup.GetString(23549));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22312);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Steps.ToString(StringLookup.GetString(23495));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22301);
        _cgen_rv_ = _cgen_rv_ + StringLookup.GetString(23326) + this.Delay.ToString(StringLookup.GetString(23549));
        _cgen_rv_ += StringLookup.GetString(23589);
        _cgen_rv_ += StringLookup.GetString(22241);
        _cgen_rv_ += ((EnumCodec.EFaderCommandOptions)this.Options).ToString();
        _cgen_rv_ += StringLookup.GetString(24020);
        return _cgen_rv_;
        }
    }
