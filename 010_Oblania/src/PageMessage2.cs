/// <summary>
/// Carries one byte named page and encodes it as that single byte, so serialize and deserialize
/// each move the offset by one and serialLength is fixed at 1.
/// </summary>
public class PageMessage2 : SerializableBase {
    private byte page;
    public byte Page {
        get {
            return page;
        }
        set {
            page = value;
        }
    }
    #region Constructors
    /// <summary>
    /// Page starts at 0.
    /// </summary>
    public PageMessage2() {
    }
    public PageMessage2(byte page) {
        this.page = page;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Page);
        return _cgen_offset;
    }
    public static PageMessage2 FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    /// <summary>
    /// Decodes into a fresh instance; the end offset from deserialize is not passed back.
    /// </summary>
    public static PageMessage2 FromBytesAt(byte[] src, int offset) {
        PageMessage2 output = new PageMessage2();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads the byte straight into the page field through the out parameter.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.page);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += 1;
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "page: ";
        // Two hex digits, e.g. page 7 prints as 0x07.
        output += "0x" + this.Page.ToString("x2");
        output += "}\n";
        return output;
    }
    #endregion
}
