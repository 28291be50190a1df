/// <summary>
/// uint32_t.
/// </summary>
public class UIntField : IRecordSerializer
{
    /// <summary>
    /// Holds a single unsigned 32-bit value, exposed under the name Value.
    /// </summary>
    private uint m_UInt32Type;

    /// <summary>
    /// UInt32.
    /// </summary>
    public uint Value
    {
        get { return m_UInt32Type; }
        set { m_UInt32Type = value; }
    }

    /// <summary>
    /// uint32_t.
    /// </summary>
    public UIntField()
    {
    }

    /// <summary>
    /// uint32_t.
    /// </summary>
    /// <param name="m_UInt32Type">UInt32.</param>
    public UIntField(uint m_UInt32Type)
    {
        this.m_UInt32Type = m_UInt32Type;
    }

    /// <summary>
    /// Always returns a 4-byte array, because serialLength is constant.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes the value through BigEndianCodec.WriteUInt32 and returns the offset after it. For
    /// example, written at offset 6, the next field starts at 10.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }


    public static UIntField FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Fills a default instance through deserialize. The end offset is dropped.
    /// </summary>
    public static UIntField FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        UIntField _instance = new UIntField();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Reads into the backing field through an out parameter and returns the offset past the 4
    /// bytes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out m_UInt32Type);
        return _cgen_offset;
    }



    /// <summary>
    /// Fixed at 4 bytes for the one UInt32, whatever its value.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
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
        _cgen_sb += StringLookup.GetString(20845);
        // Uses the same looked-up format string that the 32-bit fields in ExtendedPayloadBlock
        // use.
        _cgen_sb += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
