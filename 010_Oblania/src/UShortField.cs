/// <summary>
/// uint16_t.
/// </summary>
public class UShortField : IRecordSerializer
{
    /// <summary>
    /// Holds a single unsigned 16-bit value, exposed under the name Value.
    /// </summary>
    private ushort m_UInt16Type;

    /// <summary>
    /// UInt16.
    /// </summary>
    public ushort Value
    {
        get { return m_UInt16Type; }
        set { m_UInt16Type = value; }
    }

    /// <summary>
    /// uint16_t.
    /// </summary>
    public UShortField()
    {
    }

    /// <summary>
    /// uint16_t.
    /// </summary>
    /// <param name="m_UInt16Type">UInt16.</param>
    public UShortField(ushort m_UInt16Type)
    {
        this.m_UInt16Type = m_UInt16Type;
    }

    /// <summary>
    /// Always returns a 2-byte array, because serialLength is constant.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes through BigEndianCodec.WriteUInt16 and returns the offset after the value. For
    /// example, written at offset 3, the next field starts at 5.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }


    public static UShortField FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Builds a default instance and fills it through deserialize. The end offset is not returned.
    /// </summary>
    public static UShortField FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        UShortField _instance = new UShortField();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// The out parameter stores the decoded value directly in the backing field.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out m_UInt16Type);
        return _cgen_offset;
    }



    /// <summary>
    /// Fixed at 2 bytes for the one UInt16, whatever its value.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += 2; // UInt16
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(32412);
        // Formatted with the same looked-up format string that ExtendedPayloadBlock uses for its
        // 16-bit Code.
        _cgen_sb += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
