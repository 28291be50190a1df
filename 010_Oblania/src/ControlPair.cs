/// <summary>
/// Holds a left byte and a right byte and converts them to and from bytes and text, laid out as
/// LeftByte then RightByte. serialize and deserialize each take a start offset and return the
/// offset after the pair, so a ControlPair can sit inside a larger buffer between other records.
/// </summary>
public class ControlPair : IRecordSerializer {
    private byte leftByte;
    private byte rightByte;
    public byte LeftByte {
        get {
            return this.leftByte;
        }
        set {
            this.leftByte = value;
        }
    }
    public byte RightByte {
        get {
            return this.rightByte;
        }
        set {
            this.rightByte = value;
        }
    }
    
    public ControlPair() {
    }
    
    public ControlPair(byte leftByte, byte rightByte) {
        this.leftByte = leftByte;
        this.rightByte = rightByte;
    }
    
    /// <summary>
    /// The buffer is exactly serialLength bytes long, here 2, and is written from offset 0.
    /// </summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.LeftByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.RightByte);
        return _cgen_offset;
    }
    
    public static ControlPair FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    /// <summary>
    /// A default instance is created first and then overwritten by deserialize; the number of bytes
    /// consumed is not passed back to the caller.
    /// </summary>
    public static ControlPair FromBytes(byte[] data, int offset) {
        ControlPair instance = new ControlPair();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.leftByte);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.rightByte);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        _cgen_result += 1;
        return _cgen_result;
    }
    
    /// <summary>
    /// The text lists LeftByte and RightByte in serialized order, each formatted with the byte
    /// format id 23495, between the opening fragment 23614 and the closing fragment 24020.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(18277));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.LeftByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(18328));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.RightByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
