/// <summary>
/// Serializes a TaggedPayload2 header and nothing else, forwarding serialize, deserialize and
/// serialLength to the header's SerializeTo, ReadFrom and GetSerializedSize. deserialize reads into
/// the existing Header instance, so FromBytesAt relies on the new TaggedPayload2 made by the
/// default constructor. If Header is replaced before deserializing, the replacement is the instance
/// that gets filled. ToString frames the header's own text with looked-up strings.
/// </summary>
public class HeaderOnlyMessage : IRecordSerializer {
    private TaggedPayload2 header;
    public TaggedPayload2 Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    public HeaderOnlyMessage() {
        header = new TaggedPayload2();
    }
    public HeaderOnlyMessage(TaggedPayload2 header) {
        this.header = header;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Returns the offset the header reports after writing, so a caller can write further fields
    /// right after it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Header.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static HeaderOnlyMessage FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static HeaderOnlyMessage FromBytesAt(byte[] bytes, int offset) {
        HeaderOnlyMessage result = new HeaderOnlyMessage();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += Header.GetSerializedSize();
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21903);
        text += Header.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
