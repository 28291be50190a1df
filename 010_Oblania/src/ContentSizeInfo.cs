/// <summary>
/// Carries three 16-bit counters, named for pieces of content, total bytes and used bytes, and
/// encodes them in that fixed order with no other data. Every instance encodes to exactly six
/// bytes, so serialLength does not depend on the values held. FromBytesAt decodes into a fresh
/// instance and discards the end offset; callers that need to know where the next field starts call
/// deserialize directly.
/// </summary>
public class ContentSizeInfo : SerializableBase {
    private ushort piecesOfContent;
    private ushort totalBytes;
    private ushort usedBytes;
    public ushort PiecesOfContent {
        get {
            return piecesOfContent;
        }
        set {
            piecesOfContent = value;
        }
    }
    public ushort TotalBytes {
        get {
            return totalBytes;
        }
        set {
            totalBytes = value;
        }
    }
    public ushort UsedBytes {
        get {
            return usedBytes;
        }
        set {
            usedBytes = value;
        }
    }
    #region Constructors
    /// <summary>
    /// All three counters start at zero.
    /// </summary>
    public ContentSizeInfo() {
    }
    public ContentSizeInfo(ushort piecesOfContent, ushort totalBytes, ushort usedBytes) {
        this.piecesOfContent = piecesOfContent;
        this.totalBytes = totalBytes;
        this.usedBytes = usedBytes;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.PiecesOfContent);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.TotalBytes);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.UsedBytes);
        return _cgen_offset;
    }
    public static ContentSizeInfo FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static ContentSizeInfo FromBytesAt(byte[] src, int offset) {
        ContentSizeInfo output = new ContentSizeInfo();
        output.deserialize(src, offset);
        return output;
    }
    /// <summary>
    /// Reads the counters in the same order serialize wrote them and returns the offset six bytes
    /// past the start, e.g. a start offset of 10 returns 16.
    /// </summary>
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.piecesOfContent);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.totalBytes);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.usedBytes);
        return _cgen_offset;
    }
    /// <summary>
    /// Two bytes per counter, three counters.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length += 2;
        length += 2;
        length += 2;
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "piecesOfContent: ";
        // Each counter is shown as four hex digits, so 1024 prints as 0x0400.
        output += "0x" + this.PiecesOfContent.ToString("x4");
        output += ", ";
        output += "totalBytes: ";
        output += "0x" + this.TotalBytes.ToString("x4");
        output += ", ";
        output += "usedBytes: ";
        output += "0x" + this.UsedBytes.ToString("x4");
        output += "}\n";
        return output;
    }
    #endregion
}
