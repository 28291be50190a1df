/// <summary>
/// uint8_t.
/// uint8_t.
/// uint8_t.
/// </summary>
public class FixedDataBlock : IRecordSerializer
{
    /// <summary>
    /// Value 50
    /// </summary>
    public const uint FixedDataLength = 50;

    /// <summary>
    /// Encoded as Kind, Version, then exactly 50 payload bytes, which makes a fixed 52-byte record.
    /// </summary>
    private byte m_Kind;
    private byte m_Version;
    /// <summary>
    /// All 50 entries are always written and read, however many are meaningful, so the array needs
    /// at least 50 elements.
    /// </summary>
    private byte[] m_Payload;
    public byte Kind
    {
        get { return m_Kind; }
        set { m_Kind = value; }
    }

    public byte Version
    {
        get { return m_Version; }
        set { m_Version = value; }
    }

    public byte[] Payload
    {
        get { return m_Payload; }
        set { m_Payload = value; }
    }

    /// <summary>
    /// Aliases of this part's index (Kind) and the number of parts (Version).
    /// </summary>
    public byte PartIndex { get { return m_Kind; } set { m_Kind = value; } }
    /// <summary>
    /// PartIndex and PartCount are second names for Kind and Version. They use the same backing
    /// fields, so either name changes the same byte.
    /// </summary>
    public byte PartCount { get { return m_Version; } set { m_Version = value; } }

    /// <summary>
    /// Value 50
    /// uint8_t.
    /// uint8_t.
    /// uint8_t.
    /// </summary>
    public FixedDataBlock()
    {
        // Allocates the full 50 bytes so deserialize can fill every index.
        m_Payload = new byte[50];
    }

    /// <summary>
    /// Value 50
    /// uint8_t.
    /// uint8_t.
    /// uint8_t.
    /// </summary>
    public FixedDataBlock(byte m_Kind, byte m_Version, byte[] m_Payload)
    {
        // Keeps the caller's payload reference as given. serialize and ToString index positions 0
        // to 49 of it.
        this.m_Kind = m_Kind;
        this.m_Version = m_Version;
        this.m_Payload = m_Payload;
    }

    /// <summary>
    /// serialLength is constant, so every call returns a new 52-byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes the two header bytes, then each payload byte in index order, threading the returned
    /// offset. For example, starting at offset 10 the next free offset is 62.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Kind);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Version);
        for (int _cgen_i_0 = 0; _cgen_i_0 < 50; _cgen_i_0++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Payload[_cgen_i_0]);
        }
        return _cgen_offset;
    }


    public static FixedDataBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Depends on the default constructor's 50-byte array, because deserialize writes into
    /// m_Payload by index.
    /// </summary>
    public static FixedDataBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        FixedDataBlock _instance = new FixedDataBlock();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Mirrors serialize: two header bytes, then 50 payload bytes, returning the offset just past
    /// them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Kind);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Version);
        for (int _cgen_i_0 = 0; _cgen_i_0 < 50; _cgen_i_0++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Payload[_cgen_i_0]);
        }
        return _cgen_offset;
    }



    /// <summary>
    /// The total is 1 + 1 + 50 = 52, and the field values do not change it.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += 1; // UInt8
        _cgen_res += 1; // UInt8
        _cgen_res += 50; // uint8_t[]
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(32441);
        _cgen_sb += StringLookup.GetString(23326) + Kind.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32306);
        _cgen_sb += StringLookup.GetString(23326) + Version.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32424);
        string _cgen_sep_0 = StringLookup.GetString(23497);
        // Every one of the 50 payload bytes appears in the text. One fragment comes before the
        // first byte and another separates each of the rest.
        for (int _cgen_i_0 = 0; _cgen_i_0 < 50; _cgen_i_0++)
        {
            _cgen_sb += _cgen_sep_0;
            _cgen_sb += StringLookup.GetString(23326) + Payload[_cgen_i_0].ToString(StringLookup.GetString(23495));
            _cgen_sep_0 = StringLookup.GetString(23589);
        }
        _cgen_sb += StringLookup.GetString(23479);
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
