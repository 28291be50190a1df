/**
Command structure for setting analog output options
*/
public class LegacyAnalogOptions : SerializableBase
{
    /// <summary>
    /// The single encoded field. It is written and read by the same EnumCodec legacy
    /// enable-or-disable routines as AnalogOptionsPayload and AnalogOptionsRequest, so all three
    /// give identical bytes for the same value.
    /// </summary>
    private EnumCodec.TEnableOrDisableLegacyEnum analogOptions;
    public EnumCodec.TEnableOrDisableLegacyEnum AnalogOptions { get { return analogOptions; } set { analogOptions = value; } }
    public LegacyAnalogOptions()
    {
    }
    public LegacyAnalogOptions(EnumCodec.TEnableOrDisableLegacyEnum analogOptions)
    {
        this.analogOptions = analogOptions;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteEnableOrDisableLegacy(_cgen_dest, _cgen_offset, this.AnalogOptions);
        return _cgen_offset;
    }
    public static LegacyAnalogOptions FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static LegacyAnalogOptions FromBytesAt(byte[] bytes, int offset)
    {
        var result = new LegacyAnalogOptions(); result.deserialize(bytes, offset); return result;
    }
    /// <summary>
    /// Overwrites the field in place and returns the offset just after it, so an enclosing decoder
    /// can continue from there.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadEnableOrDisableLegacy(_cgen_src, _cgen_offset, out this.analogOptions);
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        // The width comes from EnumCodec for the current value, and ToByteArray allocates exactly
        // this many bytes before serialize runs.
        result += EnumCodec.SizeOfEnableOrDisableLegacy(this.AnalogOptions);
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "analogOptions: ";
        result += this.AnalogOptions.ToString();
        result += "}\n";
        return result;
    }
}
