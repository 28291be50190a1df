/// <summary>
/// Carries one TEnableOrDisableLegacyEnum value and converts it to and from bytes through
/// EnumCodec. serialize writes it, and deserialize reads it into the backing field and returns the
/// advanced offset. serialLength asks EnumCodec for the encoded size of the current value, and
/// ToByteArray relies on that size matching what the write uses. FromBytes reads from offset 0.
/// </summary>
public class LegacyEnableStateFirst : IRecordSerializer {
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
    /// EnableState stays at default(TEnableOrDisableLegacyEnum) until deserialize or the setter
    /// assigns it.
    /// </summary>
    public LegacyEnableStateFirst() {
    }
    public LegacyEnableStateFirst(EnumCodec.TEnableOrDisableLegacyEnum enableState) {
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
    public static LegacyEnableStateFirst FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static LegacyEnableStateFirst FromBytesAt(byte[] bytes, int offset) {
        LegacyEnableStateFirst result = new LegacyEnableStateFirst();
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
    /// Puts the enum's ToString text between looked-up strings.
    /// </summary>
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22172);
        text += EnableState.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
