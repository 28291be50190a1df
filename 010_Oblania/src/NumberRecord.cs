/// <summary>
/// Wraps a single 16-bit number as a fixed two-byte record. serialLength always reports 2, so
/// ToBytes returns a two-byte array that serialize fills from offset zero, and deserialize reads
/// the value back from any offset and returns the position after it. FromBytes starts from a
/// default instance, where the number is zero until the read replaces it, and does not report how
/// far it read; callers walking a larger buffer should call deserialize directly.
/// </summary>
public class NumberRecord : IRecordSerializer
{
    private ushort number;

    public ushort Number
    {
        get { return this.number; }
        set { this.number = value; }
    }

    public NumberRecord()
    {
    }

    public NumberRecord(ushort number)
    {
        this.number = number;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Number);
        return _cgen_offset;
    }

    public static NumberRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static NumberRecord FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        NumberRecord temp = new NumberRecord();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.number);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //number

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " CommandID = " + this.Number.ToString("D");
        ret += "}";
        return ret;
    }
}
