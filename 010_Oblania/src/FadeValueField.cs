/// <summary>
/// TFadeValueType.
/// </summary>
public class FadeValueField : IRecordSerializer
{
    /// <summary>
    /// This is the only stored value; EnumCodec supplies its reading, writing and size.
    /// </summary>
    private EnumCodec.TFadeValueType _value;

    /// <summary>
    /// Fade value.
    /// </summary>
    public EnumCodec.TFadeValueType Value
    {
        get { return _value; }
        set { _value = value; }
    }

    /// <summary>
    /// TFadeValueType.
    /// </summary>
    public FadeValueField()
    {
    }

    /// <summary>
    /// TFadeValueType.
    /// </summary>
    /// <param name="_value">Fade value.</param>
    public FadeValueField(EnumCodec.TFadeValueType _value)
    {
        this._value = _value;
    }

    /// <summary>
    /// Allocates exactly the size EnumCodec reports for the current Value, then writes from offset
    /// 0.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Writes through EnumCodec and returns the offset it reports, so this field can be placed
    /// inside a larger buffer.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteFadeValueType(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;
    }


    public static FadeValueField FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Builds a default instance and overwrites _value through deserialize. The end offset is not
    /// passed back.
    /// </summary>
    public static FadeValueField FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        FadeValueField _instance = new FadeValueField();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// The out parameter writes the decoded value straight into the backing field.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadFadeValueType(_cgen_src, _cgen_offset, out _value);
        return _cgen_offset;
    }



    /// <summary>
    /// The size is requested for the Value stored at call time, so change Value before calling
    /// this, not after.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += EnumCodec.GetFadeValueTypeSize(Value);
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(32259);
        _cgen_sb += Value.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
