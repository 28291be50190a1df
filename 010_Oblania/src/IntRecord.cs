/// <summary>
/// Serializes a signed 32-bit count, a flag byte and then an ExtendedByteRecord. The extras part
/// goes through that type's WriteTo, ReadFrom and GetSerializedSize rather than serialize,
/// deserialize and serialLength. Its size is therefore only known at run time, and ToBytes sizes
/// the buffer by asking it.
/// </summary>
public class IntRecord : IRecordSerializer {
    private int count;
    private byte flag;
    private ExtendedByteRecord extras;
    public int Count {
        get {
            return this.count;
        }
        set {
            this.count = value;
        }
    }
    public byte Flag {
        get {
            return this.flag;
        }
        set {
            this.flag = value;
        }
    }
    public ExtendedByteRecord Extras {
        get {
            return this.extras;
        }
        set {
            this.extras = value;
        }
    }
    
    /// <summary>
    /// Extras is created here so that deserialize has an object to call ReadFrom on; without it
    /// FromBytes would throw a NullReferenceException.
    /// </summary>
    public IntRecord() {
        this.extras = new ExtendedByteRecord();
    }
    
    public IntRecord(int count, byte flag, ExtendedByteRecord extras) {
        this.count = count;
        this.flag = flag;
        this.extras = extras;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// Count, Flag and Extras must stay in the same order here as in deserialize; by the sizes
    /// counted in serialLength, Extras starts at offset + 5.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, this.Count);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Flag);
        _cgen_offset = this.Extras.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static IntRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static IntRecord FromBytes(byte[] data, int offset) {
        IntRecord instance = new IntRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out this.count);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.flag);
        _cgen_offset = this.Extras.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The fixed part is 4 + 1 = 5 bytes; if Extras reports 3, the total is 8.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 4;
        _cgen_result += 1;
        _cgen_result += this.Extras.GetSerializedSize();
        return _cgen_result;
    }
    
    /// <summary>
    /// Count is appended as its default integer text with no format id, whereas Flag uses the byte
    /// format id 23495 and Extras contributes its own ToString.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16388));
        _cgen_result = ((_cgen_result + this.Count)
                    + StringLookup.GetString(23589));
        _cgen_result = (_cgen_result + StringLookup.GetString(16399));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.Flag.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(16632));
        _cgen_result = (_cgen_result + (this.Extras.ToString() + StringLookup.GetString(24020)));
        return _cgen_result;
    }
}
