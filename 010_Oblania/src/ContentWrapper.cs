/// <summary>
/// Serializes a single LampStateMessage with no framing of its own. serialize, deserialize and
/// serialLength forward to the message's SerializeTo, ReadFrom and GetSerializedSize, so the
/// wrapper's bytes are exactly the message's bytes. The default constructor creates an empty
/// message because deserialize reads into the existing Content object instead of creating one, and
/// that is what lets FromBytesAt work on a fresh instance.
/// </summary>
public class ContentWrapper : IRecordSerializer {
    private LampStateMessage content;
    public LampStateMessage Content {
        get {
            return content;
        }
        set {
            content = value;
        }
    }
    public ContentWrapper() {
        content = new LampStateMessage();
    }
    public ContentWrapper(LampStateMessage content) {
        this.content = content;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Content.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static ContentWrapper FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static ContentWrapper FromBytesAt(byte[] bytes, int offset) {
        ContentWrapper result = new ContentWrapper();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Content.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += Content.GetSerializedSize();
        return length;
    }
    /// <summary>
    /// The text is the message's own ToString, framed by looked-up strings.
    /// </summary>
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22058);
        text += Content.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
