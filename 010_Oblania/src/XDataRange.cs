/// <summary>
/// Describes an address and length pair in a fixed three-byte layout: a 16-bit Address followed by
/// a one-byte Length. TpcalCommandFrame uses it as the payload of its ReadXData command.
/// </summary>
public class XDataRange : SerializableBase {
    private ushort address;
    private byte length;
    public ushort Address {
        get {
            return address;
        }
        set {
            address = value;
        }
    }
    public byte Length {
        get {
            return length;
        }
        set {
            length = value;
        }
    }
    public XDataRange() {
    }
    public XDataRange(ushort address, byte length) {
        this.address = address;
        this.length = length;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the 16-bit address first and then the length byte, returning the starting offset plus
    /// 3.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        return _cgen_offset;
    }
    public static XDataRange FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    public static XDataRange FromBytesAt(byte[] source, int offset) {
        XDataRange result = new XDataRange();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    /// Reads in the same order as serialize, storing straight into the backing fields, and returns
    /// the offset just past the three bytes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out address);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out length);
        return _cgen_offset;
    }
    /// <summary>
    /// The result is always 3, since neither field varies in size: 2 for the address and 1 for the
    /// length.
    /// </summary>
    public int serialLength() {
        int size = 0;
        size += 2;
        size++;
        return size;
    }
    /// <summary>
    /// Shows the address as four hex digits and the length as two, followed by a closing brace and
    /// a newline.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text += "xdata_address: ";
        text = text + "0x" + Address.ToString("x4");
        text += ", ";
        text += "xdata_length: ";
        text = text + "0x" + Length.ToString("x2");
        text += "}\n";
        return text;
    }
}
