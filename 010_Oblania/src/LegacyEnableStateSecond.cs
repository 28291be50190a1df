/// <summary>
/// Has the same one-field layout as LegacyEnableStateFirst: a single TEnableOrDisableLegacyEnum
/// written and read through EnumCodec, with serialLength asking EnumCodec for that value's encoded
/// size. deserialize stores straight into the backing field via out and returns the offset just
/// past the value. ToByteArray sizes its buffer from serialLength, and FromBytesAt reads at the
/// given offset into a fresh instance.
/// </summary>
public class LegacyEnableStateSecond : IRecordSerializer {
    private EnumCodec.TEnableOrDisableLegacyEnum enableState;
    public EnumCodec.TEnableOrDisableLegacyEnum EnableState {
        get {
            return enableState;
        }
        set {
            enableState = value;
        }
    }
    /// <summary>
    /// Until it is assigned, EnableState holds the enum's default value,
    /// default(TEnableOrDisableLegacyEnum).
    /// </summary>
    public LegacyEnableStateSecond() {
    }
    public LegacyEnableStateSecond(EnumCodec.TEnableOrDisableLegacyEnum enableState) {
        this.enableState = enableState;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteEnableOrDisableLegacyEnum(_cgen_dest, _cgen_offset, EnableState);
        return _cgen_offset;
    }
    public static LegacyEnableStateSecond FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static LegacyEnableStateSecond FromBytesAt(byte[] bytes, int offset) {
        LegacyEnableStateSecond result = new LegacyEnableStateSecond();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadEnableOrDisableLegacyEnum(_cgen_src, _cgen_offset, out enableState);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += EnumCodec.SizeOfEnableOrDisableLegacyEnum(EnableState);
        return length;
    }
    /// <summary>
    /// Text is the enum's ToString framed by looked-up strings.
    /// </summary>
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22172);
        text += EnableState.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
