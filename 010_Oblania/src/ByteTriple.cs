/// <summary>
/// uint8_t.
/// uint8_t.
/// uint8_t.
/// </summary>
public class ByteTriple : IRecordSerializer
{
    /// <summary>
    /// The three bytes are encoded in declaration order, First then Second then Third. serialize,
    /// deserialize and ToString all follow that order, so reordering one of them alone breaks round
    /// trips.
    /// </summary>
    private byte m_First;
    private byte m_Second;
    private byte m_Third;
    /// <summary>
    /// UInt8.
    /// </summary>
    public byte First
    {
        get { return m_First; }
        set { m_First = value; }
    }

    /// <summary>
    /// UInt8.
    /// </summary>
    public byte Second
    {
        get { return m_Second; }
        set { m_Second = value; }
    }

    /// <summary>
    /// UInt8.
    /// </summary>
    public byte Third
    {
        get { return m_Third; }
        set { m_Third = value; }
    }

    /// <summary>
    /// uint8_t.
    /// uint8_t.
    /// uint8_t.
    /// </summary>
    public ByteTriple()
    {
    }

    /// <summary>
    /// uint8_t.
    /// uint8_t.
    /// uint8_t.
    /// </summary>
    /// <param name="m_First">UInt8.</param>
    /// <param name="m_Second">UInt8.</param>
    /// <param name="m_Third">UInt8.</param>
    public ByteTriple(byte m_First, byte m_Second, byte m_Third)
    {
        // The parameters have the same names as the fields, so only the this. prefix makes each
        // value land in the instance rather than back in the parameter.
        this.m_First = m_First;
        this.m_Second = m_Second;
        this.m_Third = m_Third;
    }

    /// <summary>
    /// Sizes the array with serialLength and then writes at offset 0, so the result is exactly one
    /// encoded record: 1 + 1 + 1 = 3 bytes for this class.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes into a buffer the caller supplies, starting at _cgen_offset. Each call's returned
    /// offset feeds the next call, and the final offset is returned so another record can follow in
    /// the same buffer. The caller must leave serialLength() bytes of room from the starting
    /// offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, First);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Second);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Third);
        return _cgen_offset;
    }


    /// <summary>
    /// Decodes from the start of the array; this is the same as calling FromBytesAt with offset 0.
    /// </summary>
    public static ByteTriple FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Creates a default instance and fills it in place through deserialize. The end offset that
    /// deserialize returns is dropped, so a caller who needs to know where the record ended should
    /// call deserialize on an instance directly.
    /// </summary>
    public static ByteTriple FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ByteTriple _instance = new ByteTriple();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Reads through out parameters straight into the backing fields, in the same order serialize
    /// writes them, and returns the offset after the third byte.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_First);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Second);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out m_Third);
        return _cgen_offset;
    }



    /// <summary>
    /// The result is always 3 whatever the field values, matching the three single-byte writes in
    /// serialize.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += 1; // UInt8
        _cgen_res += 1; // UInt8
        _cgen_res += 1; // UInt8
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Builds the text by joining looked-up fragments; each of the three bytes is formatted
        // with the same looked-up format string.
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(22349);
        _cgen_sb += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(32499);
        _cgen_sb += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(23589);
        _cgen_sb += StringLookup.GetString(22406);
        _cgen_sb += StringLookup.GetString(23326) + Third.ToString(StringLookup.GetString(23495));
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
