/// <summary>
/// Packs a UInt32 counter, a one-byte level and a UInt32 total into a byte array and reads them
/// back. serialize and deserialize walk the fields in the same order, passing the offset returned
/// by each codec call into the next, so a change to one side has to be mirrored in the other and in
/// serialLength. ToBytes allocates exactly serialLength bytes and writes at offset 0; FromBytes
/// builds a default instance and fills it with deserialize.
/// </summary>
public class CompositeRecord2 : IRecordSerializer {
    private uint counter;
    private byte level;
    private uint total;
    public uint Counter {
        get {
            return this.counter;
        }
        set {
            this.counter = value;
        }
    }
    public byte Level {
        get {
            return this.level;
        }
        set {
            this.level = value;
        }
    }
    public uint Total {
        get {
            return this.total;
        }
        set {
            this.total = value;
        }
    }
    
    public CompositeRecord2() {
    }
    
    public CompositeRecord2(uint counter, byte level, uint total) {
        this.counter = counter;
        this.level = level;
        this.total = total;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// With the sizes that serialLength counts, writing at offset 0 puts Counter in bytes 0–3,
    /// Level in byte 4 and Total in bytes 5–8, and the returned offset is 9.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Counter);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Level);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Total);
        return _cgen_offset;
    }
    
    public static CompositeRecord2 FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static CompositeRecord2 FromBytes(byte[] data, int offset) {
        CompositeRecord2 instance = new CompositeRecord2();
        instance.deserialize(data, offset);
        return instance;
    }
    
    /// <summary>
    /// Reads straight into the backing fields through out parameters, so the property setters are
    /// not run while parsing.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.counter);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.level);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.total);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Sums 4 + 1 + 4 = 9; the size does not depend on the field values.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 4;
        _cgen_result += 1;
        _cgen_result += 4;
        return _cgen_result;
    }
    
    /// <summary>
    /// Level is formatted with the same format id as the other byte fields (23495), while the two
    /// UInt32 fields use a separate format id, 23549.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(18412));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Counter.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(18372));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Level.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(18377));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Total.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
