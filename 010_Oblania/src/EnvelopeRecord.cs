/// <summary>
/// Puts a single code byte in front of a StatusEnvelope on the wire. serialize writes Code and then
/// passes the advanced offset to Envelope.serialize for the rest; deserialize mirrors this and
/// fills the existing Envelope object in place.
/// </summary>
public class EnvelopeRecord : IRecordSerializer {
    private byte code;
    private StatusEnvelope envelope;
    public byte Code {
        get {
            return this.code;
        }
        set {
            this.code = value;
        }
    }
    public StatusEnvelope Envelope {
        get {
            return this.envelope;
        }
        set {
            this.envelope = value;
        }
    }
    
    /// <summary>
    /// Creating the envelope here is what lets FromBytes and deserialize work: deserialize calls
    /// into Envelope and would throw a NullReferenceException if it were null.
    /// </summary>
    public EnvelopeRecord() {
        this.envelope = new StatusEnvelope();
    }
    
    /// <summary>
    /// The envelope reference is stored as given, so a later deserialize on this record overwrites
    /// the same StatusEnvelope object that the caller passed in.
    /// </summary>
    public EnvelopeRecord(byte code, StatusEnvelope envelope) {
        this.code = code;
        this.envelope = envelope;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Code);
        _cgen_offset = this.Envelope.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static EnvelopeRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static EnvelopeRecord FromBytes(byte[] data, int offset) {
        EnvelopeRecord instance = new EnvelopeRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.code);
        _cgen_offset = this.Envelope.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// One byte for Code plus whatever the envelope reports, which itself begins with the 3 bytes
    /// of its TripleByteRecord header.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        _cgen_result += this.Envelope.serialLength();
        return _cgen_result;
    }
    
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16616));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Code.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(22051));
        _cgen_result = (_cgen_result + (this.Envelope.ToString() + StringLookup.GetString(24020)));
        return _cgen_result;
    }
}
