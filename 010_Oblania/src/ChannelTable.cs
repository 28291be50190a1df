/// <summary>
/// uint8_t.
/// uint8_t.
/// Channel records.
/// </summary>
public class ChannelTable : IRecordSerializer
{
    /// <summary>
    /// Value 25
    /// </summary>
    public const uint ChannelCount = 25;

    /// <summary>
    /// Mode and Level are encoded first, and the 25 channel records follow them.
    /// </summary>
    private byte m_Mode;
    private byte m_Level;
    /// <summary>
    /// serialize, deserialize, serialLength and ToString all index elements 0 through 24 of this
    /// array, so it needs at least 25 non-null entries.
    /// </summary>
    private TwoByteRecord[] m_Channels;
    public byte Mode
    {
        get { return m_Mode; }
        set { m_Mode = value; }
    }

    public byte Level
    {
        get { return m_Level; }
        set { m_Level = value; }
    }

    public TwoByteRecord[] Channels
    {
        get { return m_Channels; }
        set { m_Channels = value; }
    }

    /// <summary>
    /// Aliases of this part's index (Mode) and the number of parts (Level).
    /// </summary>
    public byte PartIndex { get { return m_Mode; } set { m_Mode = value; } }
    /// <summary>
    /// PartCount shares m_Level with Level, and PartIndex shares m_Mode with Mode, so setting
    /// either name changes the same stored byte.
    /// </summary>
    public byte PartCount { get { return m_Level; } set { m_Level = value; } }

    /// <summary>
    /// Value 25
    /// uint8_t.
    /// uint8_t.
    /// Channel records.
    /// </summary>
    public ChannelTable()
    {
        // Allocates 25 slots and puts a fresh TwoByteRecord in each. deserialize reads into these
        // existing objects instead of creating new ones, so it depends on this step.
        m_Channels = new TwoByteRecord[25];
        for (int _cgen_i = 0; _cgen_i < Channels.Length; _cgen_i++)
        {
            Channels[_cgen_i] = new TwoByteRecord();
        }
    }

    /// <summary>
    /// Value 25
    /// uint8_t.
    /// uint8_t.
    /// Channel records.
    /// </summary>
    public ChannelTable(byte m_Mode, byte m_Level, TwoByteRecord[] m_Channels)
    {
        // Stores the caller's array reference as given. The loops elsewhere use the literal 25 as
        // the count, not this array's Length.
        this.m_Mode = m_Mode;
        this.m_Level = m_Level;
        this.m_Channels = m_Channels;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes Mode and Level, then passes each channel to its own WriteTo, threading the offset
    /// through every call. Returns the offset after the last channel.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Level);
        for (int _cgen_i_0 = 0; _cgen_i_0 < 25; _cgen_i_0++)
        {
            _cgen_offset = Channels[_cgen_i_0].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }


    public static ChannelTable FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Relies on the default constructor having created all 25 channel objects, because deserialize
    /// fills them through ReadFrom.
    /// </summary>
    public static ChannelTable FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ChannelTable _instance = new ChannelTable();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Reads in the same order serialize writes. Each channel's ReadFrom starts at the offset left
    /// by the previous one.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Mode);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Level);
        for (int _cgen_i_0 = 0; _cgen_i_0 < 25; _cgen_i_0++)
        {
            _cgen_offset = Channels[_cgen_i_0].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }



    /// <summary>
    /// The size is 2 plus the sum of each channel's GetSize, so it comes from the current channel
    /// objects rather than from a fixed number.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += 1; // UInt8
        _cgen_res += 1; // UInt8
        for (int _cgen_i_0 = 0; _cgen_i_0 < 25; _cgen_i_0++)
        {
            _cgen_res += Channels[_cgen_i_0].GetSize();
        }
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
        _cgen_sb += StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32306);
        _cgen_sb += StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32396);
        // The separator starts as one fragment and is switched to another after the first channel,
        // so the first element gets a different prefix from the other 24.
        string _cgen_sep_0 = StringLookup.GetString(23497);
        for (int _cgen_i_0 = 0; _cgen_i_0 < 25; _cgen_i_0++)
        {
            _cgen_sb += _cgen_sep_0;
            _cgen_sb += Channels[_cgen_i_0].ToString();
            _cgen_sep_0 = StringLookup.GetString(23589);
        }
        _cgen_sb += StringLookup.GetString(23479);
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
