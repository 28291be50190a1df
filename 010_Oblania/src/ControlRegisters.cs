/*
 * Packs eight one-bit flags, a 3-bit counter, a 5-bit channel number and a one-byte payload size
 * into a fixed 3-byte layout. WriteTo builds the first two bytes by clearing each one and OR-ing
 * masked, shifted fields into it, then writes PayloadSize through the byte codec. ReadFrom shifts
 * and masks the same positions back out in the same order. Values wider than their bit field lose
 * their high bits on write, so only the low bits survive a round trip.
 */
using System;

/// <summary>
/// All bit fields are stored as uint even though only 1, 3 or 5 bits of each are serialized.
/// </summary>
public class ControlRegisters
{
    /// <summary>
    /// Armed through Beacon are flags. WriteTo keeps only bit 0 of each, so 2 is written as 0 and 3
    /// as 1.
    /// </summary>
    private uint _armed;
    private uint _link;
    private uint _powered;
    private uint _safe;
    private uint _heater;
    private uint _standby;
    private uint _downlink;
    private uint _beacon;
    /// <summary>
    /// Only the low 3 bits are serialized, so the range that round-trips is 0 to 7.
    /// </summary>
    private uint _sequenceCount;
    /// <summary>
    /// Only the low 5 bits are serialized, so the range that round-trips is 0 to 31.
    /// </summary>
    private uint _channelId;
    /// <summary>
    /// Serialized whole as the third byte, with no bit packing.
    /// </summary>
    private byte _payloadSize;

    public uint Armed
    {
        get { return _armed; }
        set { _armed = value; }
    }
    public uint Link
    {
        get { return _link; }
        set { _link = value; }
    }
    public uint Powered
    {
        get { return _powered; }
        set { _powered = value; }
    }
    public uint Safe
    {
        get { return _safe; }
        set { _safe = value; }
    }
    public uint Heater
    {
        get { return _heater; }
        set { _heater = value; }
    }
    public uint Standby
    {
        get { return _standby; }
        set { _standby = value; }
    }
    public uint Downlink
    {
        get { return _downlink; }
        set { _downlink = value; }
    }
    public uint Beacon
    {
        get { return _beacon; }
        set { _beacon = value; }
    }
    public uint SequenceCount
    {
        get { return _sequenceCount; }
        set { _sequenceCount = value; }
    }
    public uint ChannelId
    {
        get { return _channelId; }
        set { _channelId = value; }
    }
    public byte PayloadSize
    {
        get { return _payloadSize; }
        set { _payloadSize = value; }
    }

    public ControlRegisters()
    {
    }

    public ControlRegisters(byte payloadSize, uint armed, uint link, uint powered, uint safe, uint heater, uint standby, uint downlink, uint beacon, uint sequenceCount, uint channelId)
    {
        _payloadSize = payloadSize;
        _armed = armed;
        _link = link;
        _powered = powered;
        _safe = safe;
        _heater = heater;
        _standby = standby;
        _downlink = downlink;
        _beacon = beacon;
        _sequenceCount = sequenceCount;
        _channelId = channelId;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// The first byte holds the flags from bit 7 (Armed) down to bit 0 (Beacon). For example,
    /// Armed=1, Safe=1 and Beacon=1 give 0x80|0x10|0x01 = 0x91. The second byte holds SequenceCount
    /// in bits 7-5 and ChannelId in bits 4-0.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        // Clearing first matters because every following step only ORs bits in. Without it, stale
        // bits already in the buffer would survive into the output.
        Array.Clear(buffer, offset, 1);
        uint armed = Armed;
        // Masking with 1u before shifting keeps a larger value from spilling into the neighbouring
        // flag bits.
        buffer[offset] |= (byte)((armed & 1u) << 7);
        uint link = Link;
        buffer[offset] |= (byte)((link & 1u) << 6);
        uint powered = Powered;
        buffer[offset] |= (byte)((powered & 1u) << 5);
        uint safe = Safe;
        buffer[offset] |= (byte)((safe & 1u) << 4);
        uint heater = Heater;
        buffer[offset] |= (byte)((heater & 1u) << 3);
        uint standby = Standby;
        buffer[offset] |= (byte)((standby & 1u) << 2);
        uint downlink = Downlink;
        buffer[offset] |= (byte)((downlink & 1u) << 1);
        uint beacon = Beacon;
        buffer[offset] |= (byte)((beacon & 1u));
        offset++;
        // The second byte is cleared the same way before its two fields are OR-ed in.
        Array.Clear(buffer, offset, 1);
        uint sequenceCount = SequenceCount;
        // For example, SequenceCount=5 (binary 101) becomes 0xA0. A value of 9 is masked to 1, so
        // its high bit is dropped silently.
        buffer[offset] |= (byte)((sequenceCount & 7u) << 5);
        uint channelId = ChannelId;
        // For example, ChannelId=18 gives 0x12, and with SequenceCount=5 the byte is 0xB2. A value
        // of 40 is masked to 8.
        buffer[offset] |= (byte)((channelId & 31u));
        offset++;
        // PayloadSize goes through the codec, whose returned offset becomes the method's result.
        offset = BigEndianCodec.WriteByte(buffer, offset, PayloadSize);
        return offset;
    }

    public static ControlRegisters FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ControlRegisters FromBytesAt(byte[] data, int offset)
    {
        ControlRegisters object_ = new ControlRegisters();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Decodes the two packed bytes with the same positions WriteTo uses. Byte 0xB2 in the second
    /// position yields SequenceCount 5 and ChannelId 18.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        uint tempValue;
        tempValue = 0;
        // Because tempValue is zeroed just before, the shift of it contributes nothing. The result
        // is simply the single bit selected by the shift and mask.
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 7) & 1));
        Armed = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 6) & 1));
        Link = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 5) & 1));
        Powered = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 4) & 1));
        Safe = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 3) & 1));
        Heater = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 2) & 1));
        Standby = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 1) & 1));
        Downlink = tempValue;
        tempValue = 0;
        tempValue = (tempValue << 1) | ((uint)((buffer[offset] >> 0) & 1));
        Beacon = tempValue;
        offset++;
        tempValue = 0;
        // Takes bits 7-5 as a value from 0 to 7.
        tempValue = (tempValue << 3) | ((uint)((buffer[offset] >> 5) & 7));
        SequenceCount = tempValue;
        tempValue = 0;
        // Takes bits 4-0 as a value from 0 to 31.
        tempValue = (tempValue << 5) | ((uint)((buffer[offset] >> 0) & 31));
        ChannelId = tempValue;
        offset++;
        offset = BigEndianCodec.ReadByte(buffer, offset, out _payloadSize);
        return offset;
    }

    /// <summary>
    /// Three bytes: the flag byte, the counter/channel byte and PayloadSize. This stays fixed
    /// regardless of field values.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size++;
        size++;
        size++;
        return size;
    }

    /// <summary>
    /// The bit fields all share one looked-up format string, while PayloadSize uses a different
    /// one. Each value is preceded by its own looked-up label.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(94975);
        result = result + StringLookup.GetString(23326) + Armed.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94947);
        result = result + StringLookup.GetString(23326) + Link.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94952);
        result = result + StringLookup.GetString(23326) + Powered.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94938);
        result = result + StringLookup.GetString(23326) + Safe.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94926);
        result = result + StringLookup.GetString(23326) + Heater.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94900);
        result = result + StringLookup.GetString(23326) + Standby.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94886);
        result = result + StringLookup.GetString(23326) + Downlink.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94892);
        result = result + StringLookup.GetString(23326) + Beacon.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30051);
        result = result + StringLookup.GetString(23326) + SequenceCount.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94878);
        result = result + StringLookup.GetString(23326) + ChannelId.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94850);
        result = result + StringLookup.GetString(23326) + PayloadSize.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
