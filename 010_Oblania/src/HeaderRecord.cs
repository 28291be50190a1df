/// <summary>
/// Serializes a three-byte TripleByteRecord header followed by a kind byte and a priority byte. The
/// nested record comes first, so serialize delegates to Header before writing its own bytes, and
/// deserialize does the same before reading them. serialLength asks Header for its size, which
/// keeps the total right if the layout of TripleByteRecord changes.
/// </summary>
public class HeaderRecord : IRecordSerializer {
    private TripleByteRecord header;
    private byte kind;
    private byte priority;
    public TripleByteRecord Header {
        get {
            return this.header;
        }
        set {
            this.header = value;
        }
    }
    public byte Kind {
        get {
            return this.kind;
        }
        set {
            this.kind = value;
        }
    }
    public byte Priority {
        get {
            return this.priority;
        }
        set {
            this.priority = value;
        }
    }
    
    /// <summary>
    /// Header must be non-null before deserialize runs, because deserialize calls
    /// Header.deserialize; FromBytes relies on this default.
    /// </summary>
    public HeaderRecord() {
        this.header = new TripleByteRecord();
    }
    
    /// <summary>
    /// Stores the header reference as given: a null header makes serialize, deserialize and
    /// serialLength throw, and a shared header is overwritten by a later deserialize.
    /// </summary>
    public HeaderRecord(TripleByteRecord header, byte kind, byte priority) {
        this.header = header;
        this.kind = kind;
        this.priority = priority;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// With the sizes that serialLength counts, writing at offset 0 puts the three header bytes at
    /// 0–2, Kind at 3 and Priority at 4, and returns 5.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Header.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Kind);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Priority);
        return _cgen_offset;
    }
    
    public static HeaderRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static HeaderRecord FromBytes(byte[] data, int offset) {
        HeaderRecord instance = new HeaderRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Header.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.kind);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.priority);
        return _cgen_offset;
    }
    
    /// <summary>
    /// 3 from TripleByteRecord.serialLength plus 1 + 1 gives 5.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += this.Header.serialLength();
        _cgen_result += 1;
        _cgen_result += 1;
        return _cgen_result;
    }
    
    /// <summary>
    /// The header's own ToString output is embedded whole and followed by the 23589 separator,
    /// while Kind and Priority use the byte format id.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16592));
        _cgen_result = ((_cgen_result + this.Header.ToString())
                    + StringLookup.GetString(23589));
        _cgen_result = (_cgen_result + StringLookup.GetString(16579));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Kind.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(16564));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Priority.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
