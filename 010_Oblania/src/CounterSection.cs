/// <summary>
/// Exposes an int Count but puts nothing on the wire. WriteSegment and ReadSegment return the
/// offset unchanged and SegmentLength is 0, so ToBytes gives an empty array. FromBytesAt leaves
/// Count at its default of 0 whatever the input holds.
/// </summary>
public class CounterSection : ISegmentSerializer {
    
    private int count;
    
    public int Count {
        get {
            return this.count;
        }
        set {
            this.count = value;
        }
    }
    
    public CounterSection() {
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.SegmentLength()];
        this.WriteSegment(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    public int WriteSegment(byte[] dest, int offset) {
        return offset;
    }
    
    public static CounterSection FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static CounterSection FromBytesAt(byte[] data, int offset) {
        CounterSection _cgen_this = new CounterSection();
        _cgen_this.ReadSegment(data, offset);
        return _cgen_this;
    }
    
    public int ReadSegment(byte[] src, int offset) {
        return offset;
    }
    
    public int SegmentLength() {
        int _cgen_size_;
        _cgen_size_ = 0;
        return _cgen_size_;
    }
    
    /// <summary>
    /// Builds its text only from lookup strings and includes no field value.
    /// </summary>
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(24020));
        return line;
    }
}
