/// <summary>
/// Holds a one-byte mode and a channel fixture enum, and converts them to and from bytes in that
/// order. To write, ToBytes asks serialLength for the exact size, allocates that many bytes and has
/// serialize fill them from offset 0. To read, FromBytesAt creates an empty record and lets
/// deserialize overwrite both fields. The fixture's encoded size comes from EnumCodec for the
/// current Fixture value, so the total length follows that value.
/// </summary>
public class ChannelRecord : IRecordSerializer {
    
    private byte mode;
    
    private EnumCodec.TAIOChannelFixture fixture;
    
    public byte Mode {
        get {
            return this.mode;
        }
        set {
            this.mode = value;
        }
    }
    
    public EnumCodec.TAIOChannelFixture Fixture {
        get {
            return this.fixture;
        }
        set {
            this.fixture = value;
        }
    }
    
    public ChannelRecord() {
    }
    
    public ChannelRecord(byte mode, EnumCodec.TAIOChannelFixture fixture) {
        this.mode = mode;
        this.fixture = fixture;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.serialLength()];
        this.serialize(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    /// <summary>
    /// Writes Mode first and then Fixture, and returns the offset just past the last byte so a
    /// caller can chain the next field; dest needs room for serialLength bytes from the offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Mode);
        _cgen_offset = EnumCodec.WriteAioChannelFixture(_cgen_dest, _cgen_offset, this.Fixture);
        return _cgen_offset;
    }
    
    public static ChannelRecord FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    /// <summary>
    /// The end offset that deserialize returns is dropped here, so a caller that must know how many
    /// bytes were consumed should call deserialize directly.
    /// </summary>
    public static ChannelRecord FromBytesAt(byte[] data, int offset) {
        ChannelRecord _cgen_this = new ChannelRecord();
        _cgen_this.deserialize(data, offset);
        return _cgen_this;
    }
    
    /// <summary>
    /// Must read in the same order serialize writes; the out arguments store straight into the
    /// backing fields.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.mode);
        _cgen_offset = EnumCodec.ReadAioChannelFixture(_cgen_src, _cgen_offset, out this.fixture);
        return _cgen_offset;
    }
    
    /// <summary>
    /// One byte for Mode plus whatever the codec reports for the fixture; for example, a 2-byte
    /// fixture gives a length of 3.
    /// </summary>
    public int serialLength() {
        int _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + 1);
        _cgen_size_ = (_cgen_size_ + EnumCodec.GetAioChannelFixtureSize(this.Fixture));
        return _cgen_size_;
    }
    
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18664));
        line = (line + (StringLookup.GetString(23326) + (this.Mode.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        line = (line + StringLookup.GetString(18643));
        line = (line + (((object)(this.Fixture)).ToString() + StringLookup.GetString(24020)));
        return line;
    }
}
