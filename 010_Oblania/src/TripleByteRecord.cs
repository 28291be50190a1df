/// <summary>
/// Holds three bytes that HeaderRecord and StatusEnvelope carry as their header. serialize writes
/// FirstValue, SecondValue and ThirdValue in that order from the given offset and returns the
/// offset after them, and deserialize reads them back into the fields in the same order. The size
/// is fixed at 3, which the containing records add to their own totals through serialLength.
/// </summary>
public class TripleByteRecord : IRecordSerializer {
    private byte firstValue;
    private byte secondValue;
    private byte thirdValue;
    public byte FirstValue {
        get {
            return this.firstValue;
        }
        set {
            this.firstValue = value;
        }
    }
    public byte SecondValue {
        get {
            return this.secondValue;
        }
        set {
            this.secondValue = value;
        }
    }
    public byte ThirdValue {
        get {
            return this.thirdValue;
        }
        set {
            this.thirdValue = value;
        }
    }
    
    /// <summary>
    /// Leaves all three fields at 0; containing records create this default so they can deserialize
    /// into it.
    /// </summary>
    public TripleByteRecord() {
    }
    
    public TripleByteRecord(byte firstValue, byte secondValue, byte thirdValue) {
        this.firstValue = firstValue;
        this.secondValue = secondValue;
        this.thirdValue = thirdValue;
    }
    
    /// <summary>
    /// Builds a 3-byte array and fills it from offset 0.
    /// </summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstValue);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.SecondValue);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ThirdValue);
        return _cgen_offset;
    }
    
    public static TripleByteRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    /// <summary>
    /// The containing records shown do not call this; they call deserialize on the header object
    /// they already hold.
    /// </summary>
    public static TripleByteRecord FromBytes(byte[] data, int offset) {
        TripleByteRecord instance = new TripleByteRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    /// <summary>
    /// With one byte per field as counted in serialLength, reading at offset 10 returns 13.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.firstValue);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.secondValue);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.thirdValue);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        _cgen_result += 1;
        _cgen_result += 1;
        return _cgen_result;
    }
    
    /// <summary>
    /// The three values appear in wire order, each formatted with the byte format id 23495,
    /// separated by 23589 and ending with 24020.
    /// </summary>
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16470));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.FirstValue.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(16475));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.SecondValue.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(16438));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.ThirdValue.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
