/// <summary>
/// Encodes one TEnableOrDisableLegacyEnum, in the same way as the other two LegacyEnableState
/// classes. EnumCodec performs the write, the read into the backing field, and the size calculation
/// for the current value. serialize and deserialize each return the offset after the value, so the
/// record can sit inside a larger buffer. ToByteArray allocates exactly serialLength bytes before
/// writing at offset 0.
/// </summary>
public class LegacyEnableStateThird : IRecordSerializer {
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
    /// EnableState starts as default(TEnableOrDisableLegacyEnum).
    /// </summary>
    public LegacyEnableStateThird() {
    }
    public LegacyEnableStateThird(EnumCodec.TEnableOrDisableLegacyEnum enableState) {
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
    public static LegacyEnableStateThird FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static LegacyEnableStateThird FromBytesAt(byte[] bytes, int offset) {
        LegacyEnableStateThird result = new LegacyEnableStateThird();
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
    /// Wraps the enum's ToString output in looked-up strings.
    /// </summary>
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22172);
        text += EnableState.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
