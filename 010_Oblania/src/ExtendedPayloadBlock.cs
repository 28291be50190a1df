/// <summary>
/// uint8_t.
/// uint8_t.
/// uint8_t.
/// uint16_t.
/// uint32_t.
/// uint32_t.
/// </summary>
public class ExtendedPayloadBlock : IRecordSerializer
{
    /// <summary>
    /// Value 64
    /// </summary>
    public const uint MaxDataLength = 64;

    /// <summary>
    /// The encoded order is Flags, Count, the first Count data bytes, Code, Checksum, then
    /// Timestamp.
    /// </summary>
    private byte m_Flags;
    /// <summary>
    /// Count sets how many Data bytes are written and read, capped at 64. For example, with Count
    /// 10 exactly ten payload bytes sit between Count and Code.
    /// </summary>
    private byte m_Count;
    /// <summary>
    /// The default array length is 64. The loops touch only indices below both Count and 64.
    /// </summary>
    private byte[] m_Data;
    private ushort m_Code;
    private uint m_Checksum;
    private uint m_Timestamp;
    public byte Flags
    {
        get { return m_Flags; }
        set { m_Flags = value; }
    }

    /// <summary>
    /// Number of used entries in Data.
    /// </summary>
    public byte Count
    {
        get { return m_Count; }
        set { m_Count = value; }
    }

    public byte[] Data
    {
        get { return m_Data; }
        set { m_Data = value; }
    }

    public ushort Code
    {
        get { return m_Code; }
        set { m_Code = value; }
    }

    public uint Checksum
    {
        get { return m_Checksum; }
        set { m_Checksum = value; }
    }

    public uint Timestamp
    {
        get { return m_Timestamp; }
        set { m_Timestamp = value; }
    }

    /// <summary>
    /// Allocates the full 64-byte capacity so deserialize can store any Count up to the cap.
    /// </summary>
    public ExtendedPayloadBlock()
    {
        m_Data = new byte[64];
    }

    /// <summary>
    /// Keeps the caller's data array as it is. serialize reads Data[i] for every i below min(Count,
    /// 64), so this array needs at least that many entries.
    /// </summary>
    public ExtendedPayloadBlock(byte m_Flags, byte m_Count, byte[] m_Data, ushort m_Code, uint m_Checksum, uint m_Timestamp)
    {
        this.m_Flags = m_Flags;
        this.m_Count = m_Count;
        this.m_Data = m_Data;
        this.m_Code = m_Code;
        this.m_Checksum = m_Checksum;
        this.m_Timestamp = m_Timestamp;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes the two header bytes, then the bounded data run, then the 16-bit Code and the two
    /// 32-bit values through BigEndianCodec. Returns the offset after Timestamp.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        for (int _cgen_i_0 = 0; _cgen_i_0 < Count && _cgen_i_0 < 64; _cgen_i_0++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[_cgen_i_0]);
        }
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Code);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Checksum);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
        return _cgen_offset;
    }


    public static ExtendedPayloadBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Uses the default constructor so the 64-byte Data array exists before deserialize fills it.
    /// </summary>
    public static ExtendedPayloadBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ExtendedPayloadBlock _instance = new ExtendedPayloadBlock();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Count is read first and then bounds the data loop, so where the later fields start depends
    /// on it. With Count 3 read from offset 0, the data takes offsets 2 to 4 and Code is read from
    /// offset 5.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Flags);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Count);
        for (int _cgen_i_0 = 0; _cgen_i_0 < Count && _cgen_i_0 < 64; _cgen_i_0++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Data[_cgen_i_0]);
        }
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out m_Code);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out m_Checksum);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out m_Timestamp);
        return _cgen_offset;
    }



    /// <summary>
    /// For example, Count 10 gives 1 + 1 + 10 + 2 + 4 + 4 = 22 bytes. Any Count of 64 or more gives
    /// 76 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += 1; // UInt8
        _cgen_res += 1; // UInt8
        // Casting Count to uint lets Math.Min compare it with the uint constant. The result is at
        // most 64, so the cast back to int cannot overflow.
        _cgen_res += (int)System.Math.Min((uint)Count, MaxDataLength); // uint8_t[]
        _cgen_res += 2; // UInt16
        _cgen_res += 4; // UInt32
        _cgen_res += 4; // UInt32
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(20110);
        _cgen_sb += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32509);
        _cgen_sb += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32490);
        string _cgen_sep_0 = StringLookup.GetString(23497);
        // Lists only the entries in use, with the same min(Count, 64) bound as serialization, so
        // the text matches the encoded data run.
        for (int _cgen_i_0 = 0; _cgen_i_0 < Count && _cgen_i_0 < 64; _cgen_i_0++)
        {
            _cgen_sb += _cgen_sep_0;
            _cgen_sb += StringLookup.GetString(23326) + Data[_cgen_i_0].ToString(StringLookup.GetString(23495));
            _cgen_sep_0 = StringLookup.GetString(23589);
        }
        _cgen_sb += StringLookup.GetString(23479);
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(17819);
        // Code, Checksum and Timestamp use different looked-up format strings from the one the
        // byte fields use.
        _cgen_sb += StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23325));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32465);
        _cgen_sb += StringLookup.GetString(23326) + Checksum.ToString(StringLookup.GetString(23549));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32460);
        _cgen_sb += StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
