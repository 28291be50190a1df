/// <summary>
/// Wraps one EnumCodec.TDMXType value and hands its entire wire form to EnumCodec: WriteDmxRole
/// encodes it, ReadDmxRole decodes it, and SizeOfDmxRole gives the byte width for the current
/// value, which ToBytes uses to allocate the buffer. Because the width comes from that helper, the
/// encoded length is not fixed in this class. FromBytes starts from a default instance whose Kind
/// holds its type's default, reads over it, and discards the end offset.
/// </summary>
public class TypedValue : IRecordSerializer
{
    private EnumCodec.TDMXType kind;

    public EnumCodec.TDMXType Kind
    {
        get { return this.kind; }
        set { this.kind = value; }
    }

    public TypedValue()
    {
    }

    public TypedValue(EnumCodec.TDMXType kind)
    {
        this.kind = kind;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDmxRole(_cgen_dest, _cgen_offset, this.Kind);
        return _cgen_offset;
    }

    public static TypedValue FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static TypedValue FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        TypedValue temp = new TypedValue();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDmxRole(_cgen_src, _cgen_offset, out this.kind);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += EnumCodec.SizeOfDmxRole(this.Kind);

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(TDMXTypeEnum:1byte:fake)";
        ret += " TDMXTypeEnum = " + this.Kind.ToString();
        ret += "}";
        return ret;
    }
}
