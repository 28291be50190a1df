/// <summary>
/// Wraps one MacAddress2 and writes nothing else, so its bytes, size and text come entirely from
/// that inner value through WriteTo, ReadFrom, GetSize and ToString.
/// </summary>
public class NestedRecord : IRecordSerializer {
    private MacAddress2 inner;
    public MacAddress2 Inner {
        get {
            return this.inner;
        }
        set {
            this.inner = value;
        }
    }
    
    /// <summary>
    /// Inner is created up front so that deserialize can call ReadFrom on it; FromBytes depends on
    /// this.
    /// </summary>
    public NestedRecord() {
        this.inner = new MacAddress2();
    }
    
    public NestedRecord(MacAddress2 inner) {
        this.inner = inner;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Inner.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static NestedRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static NestedRecord FromBytes(byte[] data, int offset) {
        NestedRecord instance = new NestedRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Inner.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The total is just Inner.GetSize(), with no bytes of its own added.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += this.Inner.GetSize();
        return _cgen_result;
    }
    
    /// <summary>
    /// The inner ToString text is placed after the opening and label fragments and before the
    /// closing fragment.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(22051));
        _cgen_result = (_cgen_result + (this.Inner.ToString() + StringLookup.GetString(24020)));
        return _cgen_result;
    }
}
