/// <summary>
/// Combines a TripleByteRecord header, an InterfaceDescriptor and an OblaniaStatusResponsePayload
/// into one wire record. serialize and deserialize pass the running offset through the three parts
/// in a fixed order: header, then descriptor column, then payload, each starting where the previous
/// one ended. serialLength adds the sizes the three parts report, so the total depends on the
/// contents of the descriptor and the payload.
/// </summary>
public class StatusEnvelope : IRecordSerializer {
    private TripleByteRecord header;
    private InterfaceDescriptor response;
    private Oblania.Generated.OblaniaStatusResponsePayload payload;
    public TripleByteRecord Header {
        get {
            return this.header;
        }
        set {
            this.header = value;
        }
    }
    public InterfaceDescriptor Response {
        get {
            return this.response;
        }
        set {
            this.response = value;
        }
    }
    public Oblania.Generated.OblaniaStatusResponsePayload Payload {
        get {
            return this.payload;
        }
        set {
            this.payload = value;
        }
    }
    
    /// <summary>
    /// All three parts are created here so that deserialize, which calls into each of them, works
    /// on the fresh instance made by FromBytes.
    /// </summary>
    public StatusEnvelope() {
        this.header = new TripleByteRecord();
        this.response = new InterfaceDescriptor();
        this.payload = new Oblania.Generated.OblaniaStatusResponsePayload();
    }
    
    /// <summary>
    /// The header is stored by reference, so a later deserialize on this envelope overwrites that
    /// same TripleByteRecord.
    /// </summary>
    public StatusEnvelope(TripleByteRecord header, InterfaceDescriptor response, Oblania.Generated.OblaniaStatusResponsePayload payload) {
        this.header = header;
        this.response = response;
        this.payload = payload;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Header.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = this.Response.WriteColumn(_cgen_dest, _cgen_offset);
        _cgen_offset = this.Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static StatusEnvelope FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static StatusEnvelope FromBytes(byte[] data, int offset) {
        StatusEnvelope instance = new StatusEnvelope();
        instance.deserialize(data, offset);
        return instance;
    }
    
    /// <summary>
    /// The descriptor goes through ReadColumn, matching WriteColumn in serialize and ColumnLength
    /// in serialLength; the payload starts at the offset that ReadColumn returns.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Header.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = this.Response.ReadColumn(_cgen_src, _cgen_offset);
        _cgen_offset = this.Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The header adds 3; for example, a 6-byte descriptor column and a 10-byte payload give 19.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += this.Header.serialLength();
        _cgen_result += this.Response.ColumnLength();
        _cgen_result += this.Payload.serialLength();
        return _cgen_result;
    }
    
    /// <summary>
    /// Header and Response each contribute their own ToString text followed by the 23589 separator,
    /// and the payload text is followed by the closing fragment.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16441));
        _cgen_result = ((_cgen_result + this.Header.ToString())
                    + StringLookup.GetString(23589));
        _cgen_result = (_cgen_result + StringLookup.GetString(16424));
        _cgen_result = ((_cgen_result + this.Response.ToString())
                    + StringLookup.GetString(23589));
        _cgen_result = (_cgen_result + StringLookup.GetString(22354));
        _cgen_result = (_cgen_result + (this.Payload.ToString() + StringLookup.GetString(24020)));
        return _cgen_result;
    }
}
