/*
 * Describes a piece of content by its handle, content type and a 16-bit length, and encodes these
 * three fields back to back in that order. serialize and deserialize walk the fields in the same
 * sequence, each step returning the next offset, so the two must be kept in step when a field is
 * added or moved. The encoded size is not fixed: it is the handle's size, plus the size EnumCodec
 * reports for the current content type, plus two bytes for the length.
 */
using Oblania.Types;
public class ContentEnvelope : SerializableBase {
    private IdentifiedHandle handle;
    private EnumCodec.ContentType contentType;
    private ushort length;
    public IdentifiedHandle Handle {
        get {
            return handle;
        }
        set {
            handle = value;
        }
    }
    public EnumCodec.ContentType ContentType {
        get {
            return contentType;
        }
        set {
            contentType = value;
        }
    }
    public ushort Length {
        get {
            return length;
        }
        set {
            length = value;
        }
    }
    #region Constructors
    /// <summary>
    /// Only the handle is allocated here; deserialize reads into this existing handle, so
    /// FromBytesAt depends on it being non-null.
    /// </summary>
    public ContentEnvelope() {
        handle = new IdentifiedHandle();
    }
    public ContentEnvelope(IdentifiedHandle handle, EnumCodec.ContentType contentType, ushort length) {
        this.handle = handle;
        this.contentType = contentType;
        this.length = length;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Handle.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, this.ContentType);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Length);
        return _cgen_offset;
    }
    public static ContentEnvelope FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static ContentEnvelope FromBytesAt(byte[] src, int offset) {
        ContentEnvelope output = new ContentEnvelope();
        output.deserialize(src, offset);
        return output;
    }
    /// <summary>
    /// Fields are filled in place, and the returned offset points just past the length field, which
    /// lets a caller decode a following structure from the same buffer.
    /// </summary>
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.contentType);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.length);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Handle.GetSize();
        length += EnumCodec.ContentTypeSize(this.ContentType);
        length += 2;
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "handle: ";
        output += this.Handle.ToString();
        output += ", ";
        output += "type: ";
        output += this.ContentType.ToString();
        output += ", ";
        output += "length: ";
        // Length is printed as four hex digits, e.g. 300 shows as 0x012c.
        output += "0x" + this.Length.ToString("x4");
        output += "}\n";
        return output;
    }
    #endregion
}
