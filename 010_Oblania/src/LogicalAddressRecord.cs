/// <summary>
/// Holds one 16-bit logical address and encodes it as exactly two bytes with no header, so
/// serialLength is constant and ToBytes always returns a two-byte array.
/// </summary>
public class LogicalAddressRecord : SerializableBase {
    private ushort logicalAddress;
    public ushort LogicalAddress {
        get {
            return logicalAddress;
        }
        set {
            logicalAddress = value;
        }
    }
    #region Constructors
    /// <summary>
    /// The address defaults to zero.
    /// </summary>
    public LogicalAddressRecord() {
    }
    public LogicalAddressRecord(ushort logicalAddress) {
        this.logicalAddress = logicalAddress;
    }
    #endregion
    #region Serializacion/Deserializacion
    /// <summary>
    /// The array is sized by serialLength, here two bytes, before serialize fills it from index 0.
    /// </summary>
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.LogicalAddress);
        return _cgen_offset;
    }
    public static LogicalAddressRecord FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static LogicalAddressRecord FromBytesAt(byte[] src, int offset) {
        LogicalAddressRecord output = new LogicalAddressRecord();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Returns the offset after the two address bytes, so the caller can continue decoding from
        // there.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logicalAddress);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += 2;
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "logicalAddress: ";
        // Shown as four hex digits, e.g. 10 prints as 0x000a.
        output += "0x" + this.LogicalAddress.ToString("x4");
        output += "}\n";
        return output;
    }
    #endregion
}
