/// <summary>
/// Wraps a single ScaledValuePayload and adds no bytes of its own. Serialization, deserialization
/// and length all delegate to that payload, so the envelope's bytes are exactly the payload's
/// bytes. ToBytes and FromBytesAt follow the usual size-then-write and create-then-fill pattern.
/// </summary>
public class RecordEnvelope : IRecordSerializer {
    
    private ScaledValuePayload payload;
    
    public ScaledValuePayload Payload {
        get {
            return this.payload;
        }
        set {
            this.payload = value;
        }
    }
    
    /// <summary>
    /// Creates the payload so that deserialize can fill it in place; a null payload set later would
    /// make every method fail.
    /// </summary>
    public RecordEnvelope() {
        this.payload = new ScaledValuePayload();
    }
    
    public RecordEnvelope(ScaledValuePayload payload) {
        this.payload = payload;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.serialLength()];
        this.serialize(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static RecordEnvelope FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static RecordEnvelope FromBytesAt(byte[] data, int offset) {
        RecordEnvelope _cgen_this = new RecordEnvelope();
        _cgen_this.deserialize(data, offset);
        return _cgen_this;
    }
    
    /// <summary>
    /// Returns the payload's end offset unchanged, because the envelope adds no framing.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + this.Payload.serialLength());
        return _cgen_size_;
    }
    
    /// <summary>
    /// The payload's own ToString output sits between two lookup strings.
    /// </summary>
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18618));
        line = (line + (this.Payload.ToString() + StringLookup.GetString(24020)));
        return line;
    }
}
