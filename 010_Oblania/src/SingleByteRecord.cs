/// <summary>
/// Holds a single byte and reads or writes it at a given offset, returning the offset after it;
/// serialLength is 1, so ToBytes yields a one-element array.
/// </summary>
public class SingleByteRecord : IRecordSerializer {
    /// <summary>
    /// The field shares the name value with the setter's implicit parameter, so the setter needs
    /// this.value to reach the field; without it the line would assign the parameter to itself and
    /// leave the field unchanged.
    /// </summary>
    private byte value;
    public byte Value {
        get {
            return this.value;
        }
        set {
            this.value = value;
        }
    }
    
    public SingleByteRecord() {
    }
    
    /// <summary>
    /// The constructor parameter also shadows the field here, so this.value is what stores the
    /// argument.
    /// </summary>
    public SingleByteRecord(byte value) {
        this.value = value;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Value);
        return _cgen_offset;
    }
    
    public static SingleByteRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static SingleByteRecord FromBytes(byte[] data, int offset) {
        SingleByteRecord instance = new SingleByteRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.value);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        return _cgen_result;
    }
    
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16616));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Value.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
