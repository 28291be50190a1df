// The reply of the legacy-controls query (EnableOrDisableLegacyControlsQueryResponse) is 010's
// LegacyEnableStateSecond, the record OpcodePacket yields for it.
global using LegacyResponse = LegacyEnableStateSecond;

using System;

// The reply records whose fields the handlers on ResponseHandler read, and the T* records that
// its handlers read. Each holds the fields its handlers read, typed as they
// read them, in 010's record form. A part whose own fields
// nobody reads (DetailData3, LinkTarget...) is carried as it stands, last in its record.

/// <summary>
/// The active flag, read as Active, activeFlag or Flag.
/// </summary>
public class ActiveFlagData : ByteReply
{
    public byte Active { get { return _value; } set { _value = value; } }
    public byte activeFlag { get { return _value; } set { _value = value; } }
    public byte Flag { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The OTP check status.
/// </summary>
public class OtpCheckReply : IRecordSerializer
{
    private EnumCodec.OtpCheckStatus _CheckStatus;

    public EnumCodec.OtpCheckStatus CheckStatus { get { return _CheckStatus; } set { _CheckStatus = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpCheckStatus(_cgen_dest, _cgen_offset, _CheckStatus);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpCheckStatus(_cgen_src, _cgen_offset, out _CheckStatus);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetOtpCheckStatusSize(_CheckStatus);
        return _cgen_length;
    }
}

/// <summary>
/// A 512-bit map: its page (1024 indexes each), its half (512 indexes each) and 64 bytes of bits.
/// </summary>
public class BitmapPage : IRecordSerializer
{
    private byte _Page;
    private byte _Half;
    private byte[] _BitBytes;

    public byte Page { get { return _Page; } set { _Page = value; } }
    public byte Half { get { return _Half; } set { _Half = value; } }
    public byte[] BitBytes { get { return _BitBytes; } set { _BitBytes = value; } }

    public BitmapPage()
    {
        _BitBytes = new byte[64];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Page);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Half);
        Buffer.BlockCopy(_BitBytes, 0, _cgen_dest, _cgen_offset, 64);
        _cgen_offset += 64;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Page);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Half);
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _BitBytes, 0, 64);
        _cgen_offset += 64;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 64;
        return _cgen_length;
    }
}

/// <summary>
/// One block of an image sent in parts (ImageAssembler): its index, the number of blocks and its
/// 50 bytes.
/// </summary>
public class ImageBlock : IRecordSerializer
{
    private byte _Index;
    private byte _TotalBlocks;
    private byte[] _Bytes;

    public byte Index { get { return _Index; } set { _Index = value; } }
    public byte TotalBlocks { get { return _TotalBlocks; } set { _TotalBlocks = value; } }
    public byte[] Bytes { get { return _Bytes; } set { _Bytes = value; } }

    public ImageBlock()
    {
        _Bytes = new byte[50];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Index);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _TotalBlocks);
        Buffer.BlockCopy(_Bytes, 0, _cgen_dest, _cgen_offset, 50);
        _cgen_offset += 50;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Index);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _TotalBlocks);
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _Bytes, 0, 50);
        _cgen_offset += 50;
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 52;
    }
}

/// <summary>
/// A firmware image's validate-and-apply reply (ModeStatusHandler): the device's status, whether the
/// image was forced, and the image's CRC.
/// </summary>
public class ValidateAndApplyImage : IRecordSerializer
{
    private byte _status;
    private byte _forced;
    private ushort _CRC;

    public byte status { get { return _status; } set { _status = value; } }
    public byte forced { get { return _forced; } set { _forced = value; } }
    public ushort CRC { get { return _CRC; } set { _CRC = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _status);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _forced);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _CRC);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _status);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _forced);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _CRC);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 4;
    }
}

/// <summary>
/// A buffer reply: its bytes as they stand.
/// </summary>
public class BufferData : IRecordSerializer
{
    private byte[] _Bytes;

    public byte[] Bytes { get { return _Bytes; } set { _Bytes = value; } }

    public BufferData()
    {
        _Bytes = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        Buffer.BlockCopy(_Bytes, 0, _cgen_dest, _cgen_offset, _Bytes.Length);
        _cgen_offset += _Bytes.Length;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _Bytes = new byte[Math.Max(0, _cgen_src.Length - _cgen_offset)];
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _Bytes, 0, _Bytes.Length);
        _cgen_offset += _Bytes.Length;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Bytes.Length;
        return _cgen_length;
    }
}

/// <summary>
/// One byte value.
/// </summary>
public class ByteResponse2 : ByteReply
{
    public byte Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A code (32-bit on the wire).
/// </summary>
public class CodeResponse : UIntReply
{
    public uint Code { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One part of a keyed reply: the number of parts in all, then its key.
/// </summary>
public class KeyedPart : IRecordSerializer
{
    private byte _PartCount;
    private byte _Key;

    public byte PartCount { get { return _PartCount; } set { _PartCount = value; } }
    public byte Key { get { return _Key; } set { _Key = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _PartCount);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Key);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _PartCount);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Key);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// One entry of a multi-part reply: the number of entries in all.
/// </summary>
public class MultiPartEntry : ByteReply
{
    public byte EntryCount { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The show filter mode.
/// </summary>
public class FilterResponse : IRecordSerializer
{
    private EnumCodec.TShowFilterMode _FilterMode;

    public EnumCodec.TShowFilterMode FilterMode { get { return _FilterMode; } set { _FilterMode = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_FilterMode);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_filterMode;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_filterMode);
        _FilterMode = (EnumCodec.TShowFilterMode)_cgen_filterMode;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// One fragment of a reply: the total length and this fragment's length.
/// </summary>
public class FragmentResponse : IRecordSerializer
{
    private ushort _TotalLength;
    private ushort _Length;

    public ushort TotalLength { get { return _TotalLength; } set { _TotalLength = value; } }
    public ushort Length { get { return _Length; } set { _Length = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _TotalLength);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Length);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _TotalLength);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Length);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        return _cgen_length;
    }
}

/// <summary>
/// Groups of toggle entries, each a count and that many entries.
/// </summary>
public class ToggleData : IRecordSerializer
{
    private ToggleGroup[] _Groups;

    public ToggleGroup[] Groups { get { return _Groups; } set { _Groups = value; } }

    public ToggleData()
    {
        _Groups = new ToggleGroup[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Groups.Length);
        for (int _cgen_i = 0; _cgen_i < _Groups.Length; _cgen_i++)
        {
            _cgen_offset = _Groups[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_gakijgwfejCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_gakijgwfejCount);
        _Groups = new ToggleGroup[_cgen_gakijgwfejCount];
        for (int _cgen_i = 0; _cgen_i < _Groups.Length; _cgen_i++)
        {
            _Groups[_cgen_i] = new ToggleGroup();
            _cgen_offset = _Groups[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        foreach (ToggleGroup _cgen_item in _Groups)
        {
            _cgen_length += _cgen_item.serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// A count and that many toggle entries.
/// </summary>
public class ToggleGroup : IRecordSerializer
{
    private ToggleEntry[] _Entries;

    public ToggleEntry[] Entries { get { return _Entries; } set { _Entries = value; } }

    public ToggleGroup()
    {
        _Entries = new ToggleEntry[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_Entries.Length);
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _cgen_offset = _Entries[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_hppupglrscCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_hppupglrscCount);
        _Entries = new ToggleEntry[_cgen_hppupglrscCount];
        for (int _cgen_i = 0; _cgen_i < _Entries.Length; _cgen_i++)
        {
            _Entries[_cgen_i] = new ToggleEntry();
            _cgen_offset = _Entries[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        foreach (ToggleEntry _cgen_item in _Entries)
        {
            _cgen_length += _cgen_item.serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// A count and that many toggle bytes (1: on).
/// </summary>
public class ToggleEntry : IRecordSerializer
{
    private byte[] _States;

    public byte[] States { get { return _States; } set { _States = value; } }

    public ToggleEntry()
    {
        _States = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)_States.Length);
        for (int _cgen_i = 0; _cgen_i < _States.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _States[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        byte _cgen_oobnqyqqtqCount;
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_oobnqyqqtqCount);
        _States = new byte[_cgen_oobnqyqqtqCount];
        for (int _cgen_i = 0; _cgen_i < _States.Length; _cgen_i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _States[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1 * _States.Length;
        return _cgen_length;
    }
}

/// <summary>
/// The session data a reply carries, as it stands.
/// </summary>
public class SessionResponse : NestedReply<SessionData>
{
    public SessionData Session { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One byte value.
/// </summary>
public class ByteResponse : ByteReply
{
    public byte Value { get { return _value; } set { _value = value; } }
    public byte sunriseHour { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One item of a multi-part reply: the number of items in all, then the item as it stands.
/// </summary>
public class ItemResponse : IRecordSerializer
{
    private byte _ItemCount;
    private ItemData _Item;

    public byte ItemCount { get { return _ItemCount; } set { _ItemCount = value; } }
    public ItemData Item { get { return _Item; } set { _Item = value; } }

    public ItemResponse()
    {
        _Item = new ItemData();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _ItemCount);
        _cgen_offset = _Item.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _ItemCount);
        _cgen_offset = _Item.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += _Item.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// One part of a multi-part reply: the number of parts in all.
/// </summary>
public class MultiPartItem : ByteReply
{
    public byte PartCount { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The device's status, passed on as it is.
/// </summary>
public class PassThroughStatusReply : IRecordSerializer
{
    private Oblania.Generated.OblaniaStatus _Status;

    public Oblania.Generated.OblaniaStatus Status { get { return _Status; } set { _Status = value; } }

    public PassThroughStatusReply()
    {
        _Status = new Oblania.Generated.OblaniaStatus();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Status.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The provisioning state.
/// </summary>
public class ProvisioningStateResponse : IRecordSerializer
{
    private EnumCodec.ProvisioningStateType _State;

    public EnumCodec.ProvisioningStateType State { get { return _State; } set { _State = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteProvisioningStateType(_cgen_dest, _cgen_offset, _State);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadProvisioningStateType(_cgen_src, _cgen_offset, out _State);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetProvisioningStateTypeSize(_State);
        return _cgen_length;
    }
}

/// <summary>
/// A 32-bit sequence number.
/// </summary>
public class SequenceResponse : UIntReply
{
    public uint Sequence { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A 16-bit value.
/// </summary>
public class ShortResponse : UShortReply
{
    public ushort Value { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A signed byte value.
/// </summary>
public class SignedByteResponse : IRecordSerializer
{
    private sbyte _Value;

    public sbyte Value { get { return _Value; } set { _Value = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteSByte(_cgen_dest, _cgen_offset, _Value);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadSByte(_cgen_src, _cgen_offset, out _Value);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// A 32-bit size.
/// </summary>
public class SizeData : UIntReply
{
    public uint Size { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One packet of a chunked reply: the message size, the packet count, where this packet lies
/// in the message (offset, length) and its data as it stands.
/// </summary>
public class DescriptorPayload : IRecordSerializer
{
    private uint _TotalSize;
    private ushort _PacketCount;
    private int _Offset;
    private int _Length;
    private byte[] _Data;

    public uint TotalSize { get { return _TotalSize; } set { _TotalSize = value; } }
    public ushort PacketCount { get { return _PacketCount; } set { _PacketCount = value; } }
    public int Offset { get { return _Offset; } set { _Offset = value; } }
    public int Length { get { return _Length; } set { _Length = value; } }
    public byte[] Data { get { return _Data; } set { _Data = value; } }

    public DescriptorPayload()
    {
        _Data = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _TotalSize);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _PacketCount);
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, _Offset);
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, _Length);
        Buffer.BlockCopy(_Data, 0, _cgen_dest, _cgen_offset, _Data.Length);
        _cgen_offset += _Data.Length;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _TotalSize);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _PacketCount);
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out _Offset);
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out _Length);
        _Data = new byte[Math.Max(0, _cgen_src.Length - _cgen_offset)];
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _Data, 0, _Data.Length);
        _cgen_offset += _Data.Length;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 2;
        _cgen_length += 4;
        _cgen_length += 4;
        _cgen_length += _Data.Length;
        return _cgen_length;
    }
}

/// <summary>
/// The last error: a flag, the length of its text, its index, offset and length, then the text
/// bytes as they stand.
/// </summary>
public class DescriptorResponse : IRecordSerializer
{
    private byte _Flag;
    private uint _TextLength;
    private ushort _Index;
    private uint _Offset;
    private uint _Length;
    private byte[] _TextBytes;

    public byte Flag { get { return _Flag; } set { _Flag = value; } }
    public uint TextLength { get { return _TextLength; } set { _TextLength = value; } }
    public ushort Index { get { return _Index; } set { _Index = value; } }
    public uint Offset { get { return _Offset; } set { _Offset = value; } }
    public uint Length { get { return _Length; } set { _Length = value; } }
    public byte[] TextBytes { get { return _TextBytes; } set { _TextBytes = value; } }

    public DescriptorResponse()
    {
        _TextBytes = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _Flag);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _TextLength);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _Index);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Offset);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Length);
        Buffer.BlockCopy(_TextBytes, 0, _cgen_dest, _cgen_offset, _TextBytes.Length);
        _cgen_offset += _TextBytes.Length;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Flag);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _TextLength);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Index);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Offset);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Length);
        _TextBytes = new byte[Math.Max(0, _cgen_src.Length - _cgen_offset)];
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _TextBytes, 0, _TextBytes.Length);
        _cgen_offset += _TextBytes.Length;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 4;
        _cgen_length += 2;
        _cgen_length += 4;
        _cgen_length += 4;
        _cgen_length += _TextBytes.Length;
        return _cgen_length;
    }
}

/// <summary>
/// The communication settings a reply carries, as they stand.
/// </summary>
public class DetailResponse : IRecordSerializer
{
    private DetailData3 _Detail;

    public DetailData3 Detail { get { return _Detail; } set { _Detail = value; } }
    // The same settings as the detail data DetailedResponseHandler keeps.
    public DetailData energyData { get { return new DetailData { Data = _Detail.Data }; } }

    public DetailResponse()
    {
        _Detail = new DetailData3();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Detail.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Detail.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Detail.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The device status profile a reply carries, as it stands.
/// </summary>
public class ProfileResponse : NestedReply<ProfileData3>
{
    public ProfileData3 Profile { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A link: its revision, then its target as it stands.
/// </summary>
public class LinkData : IRecordSerializer
{
    private uint _Revision;
    private LinkTarget _Target;

    public uint Revision { get { return _Revision; } set { _Revision = value; } }
    public LinkTarget Target { get { return _Target; } set { _Target = value; } }

    public LinkData()
    {
        _Target = new LinkTarget();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Revision);
        _cgen_offset = _Target.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Revision);
        _cgen_offset = _Target.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += _Target.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The info a reply carries, as it stands.
/// </summary>
public class InfoResponse : NestedReply<InfoData>
{
    public InfoData Info { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The token a reply carries, as it stands.
/// </summary>
public class TokenResponse : NestedReply<TokenData>
{
    public TokenData Token { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The configuration data an object reply carries (ConfigData2, which is FirmwareVersion).
/// </summary>
public class ObjectResponse : IRecordSerializer
{
    private ConfigData2 _Data;

    public ConfigData2 Data { get { return _Data; } set { _Data = value; } }

    public ObjectResponse()
    {
        _Data = new ConfigData2();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Data.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Data.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Data.SerialLength();
        return _cgen_length;
    }
}

/// <summary>
/// One byte packing two values: the fade mode in bits 0 to 4, the curve mode above.
/// </summary>
public class FlagsData : ByteReply
{
    public byte PackedModes { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The ready flag (1: ready).
/// </summary>
public class ReadyReply : ByteReply
{
    public byte ReadyFlag { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The address criteria a reply carries, as they stand.
/// </summary>
public class EuiAddressResponse : IRecordSerializer
{
    private Criteria _Address;

    public Criteria Address { get { return _Address; } set { _Address = value; } }

    public EuiAddressResponse()
    {
        _Address = new Criteria();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Address.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Address.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Address.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The device family.
/// </summary>
public class FamilyResponse : IRecordSerializer
{
    private EnumCodec.DeviceFamilyType _DeviceFamily;

    public EnumCodec.DeviceFamilyType DeviceFamily { get { return _DeviceFamily; } set { _DeviceFamily = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDeviceFamilyType(_cgen_dest, _cgen_offset, _DeviceFamily);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDeviceFamilyType(_cgen_src, _cgen_offset, out _DeviceFamily);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetDeviceFamilyTypeSize(_DeviceFamily);
        return _cgen_length;
    }
}

/// <summary>
/// A FamilyResponse wrapped in a reply of its own.
/// </summary>
public class WrappedFamilyResponse : NestedReply<FamilyResponse>
{
    public FamilyResponse Family { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A data record of a firmware image: its address and its length.
/// </summary>
public class FirmwareDataRecord : IRecordSerializer
{
    private uint _Address;
    private uint _Length;

    public uint Address { get { return _Address; } set { _Address = value; } }
    public uint Length { get { return _Length; } set { _Length = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Address);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _Length);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Address);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Length);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 4;
        return _cgen_length;
    }
}

/// <summary>
/// The device's 16-byte unique id.
/// </summary>
public class TQueryResponse : IRecordSerializer
{
    private byte[] _uniqueId;

    public byte[] uniqueId { get { return _uniqueId; } set { _uniqueId = value; } }

    public TQueryResponse()
    {
        _uniqueId = new byte[16];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        Buffer.BlockCopy(_uniqueId, 0, _cgen_dest, _cgen_offset, 16);
        _cgen_offset += 16;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _uniqueId, 0, 16);
        _cgen_offset += 16;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 16;
        return _cgen_length;
    }
}

/// <summary>
/// The LED calibration block count, then the block.
/// </summary>
public class TKETRAPacketGetLedCalibrationDataResponse : IRecordSerializer
{
    private ushort _size;
    private LampState _data;

    public ushort size { get { return _size; } set { _size = value; } }
    public LampState data { get { return _data; } set { _data = value; } }

    public TKETRAPacketGetLedCalibrationDataResponse()
    {
        _data = new LampState();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _size);
        _cgen_offset = _data.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _size);
        _cgen_offset = _data.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += _data.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// Light table headers: the number of tables in all, the number in this message, then those tables.
/// </summary>
public class TLightTableHeader : IRecordSerializer
{
    private byte _nrOfTablesAvailableInTotal;
    private byte _nrOfTablesInThisMsg;
    private ChannelAddress[] _tables;

    public byte nrOfTablesAvailableInTotal { get { return _nrOfTablesAvailableInTotal; } set { _nrOfTablesAvailableInTotal = value; } }
    public byte nrOfTablesInThisMsg { get { return _nrOfTablesInThisMsg; } set { _nrOfTablesInThisMsg = value; } }
    public ChannelAddress[] tables { get { return _tables; } set { _tables = value; } }

    public TLightTableHeader()
    {
        _tables = new ChannelAddress[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _nrOfTablesAvailableInTotal);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _nrOfTablesInThisMsg);
        for (int _cgen_i = 0; _cgen_i < _tables.Length; _cgen_i++)
        {
            _cgen_offset = _tables[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _nrOfTablesAvailableInTotal);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _nrOfTablesInThisMsg);
        _tables = new ChannelAddress[_nrOfTablesInThisMsg];
        for (int _cgen_i = 0; _cgen_i < _tables.Length; _cgen_i++)
        {
            _tables[_cgen_i] = new ChannelAddress();
            _cgen_offset = _tables[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 1;
        foreach (ChannelAddress _cgen_item in _tables)
        {
            _cgen_length += _cgen_item.serialLength();
        }
        return _cgen_length;
    }
}

/// <summary>
/// One segment of the local device list: the number of devices in all and in this segment.
/// </summary>
public class TDeviceInfo : IRecordSerializer
{
    private ushort _totalNrOfDevices;
    private byte _infoCount;

    public ushort totalNrOfDevices { get { return _totalNrOfDevices; } set { _totalNrOfDevices = value; } }
    public byte infoCount { get { return _infoCount; } set { _infoCount = value; } }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _totalNrOfDevices);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _infoCount);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _totalNrOfDevices);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _infoCount);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        return _cgen_length;
    }
}

/// <summary>
/// The maximum number of LEDs.
/// </summary>
public class TMaxLeds : UShortReply
{
    public ushort maxLeds { get { return _value; } set { _value = value; } }
}

/// <summary>
/// The min/max result bytes as they stand.
/// </summary>
public class TTotalMsgOff : IRecordSerializer
{
    private byte[] _result;

    public byte[] result { get { return _result; } set { _result = value; } }

    public TTotalMsgOff()
    {
        _result = new byte[0];
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        Buffer.BlockCopy(_result, 0, _cgen_dest, _cgen_offset, _result.Length);
        _cgen_offset += _result.Length;
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _result = new byte[Math.Max(0, _cgen_src.Length - _cgen_offset)];
        Buffer.BlockCopy(_cgen_src, _cgen_offset, _result, 0, _result.Length);
        _cgen_offset += _result.Length;
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _result.Length;
        return _cgen_length;
    }
}

/// <summary>
/// The stack start reply: its data refresh period in milliseconds.
/// </summary>
public class TStartFpStackWithIdResponse : UIntReply
{
    public uint startDataRefreshMs { get { return _value; } set { _value = value; } }
}

/// <summary>
/// One joined device: the number joined in all, then the device as it stands.
/// </summary>
public class TJoin : IRecordSerializer
{
    private byte _nrOfDevicesJoined;
    private ConfigurationBlock _device;

    public byte nrOfDevicesJoined { get { return _nrOfDevicesJoined; } set { _nrOfDevicesJoined = value; } }
    public ConfigurationBlock device { get { return _device; } set { _device = value; } }

    public TJoin()
    {
        _device = new ConfigurationBlock();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _nrOfDevicesJoined);
        _cgen_offset = _device.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _nrOfDevicesJoined);
        _cgen_offset = _device.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += _device.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// A descriptor as it stands.
/// </summary>
public class TDescriptorResp : NestedReply<AttributeSet>
{
    public AttributeSet descriptor { get { return _value; } set { _value = value; } }
}

/// <summary>
/// A descriptor read at an offset: the offset, whether more follows (nonzero), then the
/// descriptor as it stands.
/// </summary>
public class TDescriptorOffsetResp : IRecordSerializer
{
    private uint _offset;
    private byte _extension;
    private AttributeSet _descriptor;

    public uint offset { get { return _offset; } set { _offset = value; } }
    public byte extension { get { return _extension; } set { _extension = value; } }
    public AttributeSet descriptor { get { return _descriptor; } set { _descriptor = value; } }

    public TDescriptorOffsetResp()
    {
        _descriptor = new AttributeSet();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, _offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _extension);
        _cgen_offset = _descriptor.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _extension);
        _cgen_offset = _descriptor.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += 1;
        _cgen_length += _descriptor.serialLength();
        return _cgen_length;
    }
}

/// <summary>
/// The motion sensor criteria as they stand.
/// </summary>
public class TMotionSensorPersistence : IRecordSerializer
{
    private Criteria _criteria;

    public Criteria criteria { get { return _criteria; } set { _criteria = value; } }

    public TMotionSensorPersistence()
    {
        _criteria = new Criteria();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _criteria.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _criteria.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _criteria.serialLength();
        return _cgen_length;
    }
}


/// <summary>
/// Parts of replies whose own fields nothing reads, and the T* reply whose fields no handler reads:
/// each carries its bytes as they stand.
/// </summary>
public class DetailData3 : OpaquePayload { }
public class ProfileData3 : OpaquePayload { }
public class LinkTarget : OpaquePayload { }
public class ConfigurationBlock : OpaquePayload { }
public class AttributeSet : OpaquePayload { }
public class TStartFpMqttStackWithIdResponse : OpaquePayload { }

/// <summary>
/// ResponseHandler's overloads for the T* records: as in ResponseHandler.N.cs, a record of that kind
/// is ignored unless a handler overrides its overload.
/// </summary>
public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, TQueryResponse response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TKETRAPacketGetLedCalibrationDataResponse response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TLightTableHeader response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TDeviceInfo response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TMaxLeds response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TTotalMsgOff response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TStartFpStackWithIdResponse response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TStartFpMqttStackWithIdResponse response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TJoin response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TDescriptorResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TDescriptorOffsetResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TMotionSensorPersistence response)
    {
    }
}

public partial class ProtocolEnums
{
    /// <summary>
    /// The two values FlagsHandler unpacks from FlagsData's byte: the fade mode (bits 0 to 4) and
    /// the curve mode (the bits above), each kept as a number (no value is named).
    /// </summary>
    public enum TStartStopFade { }

    public enum TCurveModeType { }
}
