/// <summary>
/// Holds two bytes and converts them to and from a byte array and a text form. serialize writes
/// FirstByte and then SecondByte from the given offset and returns the offset after them, and
/// deserialize reads them back in the same order, so the two methods must keep the same field order
/// for a round trip to work. ToBytes sizes its buffer from serialLength, and FromBytes fills a
/// fresh instance through deserialize.
/// </summary>
public class BytePairRecord2 : IRecordSerializer {
    private byte firstByte;
    private byte secondByte;
    public byte FirstByte {
        get {
            return this.firstByte;
        }
        set {
            this.firstByte = value;
        }
    }
    public byte SecondByte {
        get {
            return this.secondByte;
        }
        set {
            this.secondByte = value;
        }
    }
    
    public BytePairRecord2() {
    }
    
    public BytePairRecord2(byte firstByte, byte secondByte) {
        this.firstByte = firstByte;
        this.secondByte = secondByte;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// Returns the offset just past the written bytes, so a caller can serialize a following record
    /// into the same buffer; the buffer must have room from the offset onward.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.SecondByte);
        return _cgen_offset;
    }
    
    public static BytePairRecord2 FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    /// <summary>
    /// The offset that deserialize returns is dropped, so a caller that needs to know where the
    /// next record starts has to call deserialize itself.
    /// </summary>
    public static BytePairRecord2 FromBytes(byte[] data, int offset) {
        BytePairRecord2 instance = new BytePairRecord2();
        instance.deserialize(data, offset);
        return instance;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.firstByte);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.secondByte);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Counts one byte per field, giving 2; ToBytes relies on this total to size its buffer
    /// exactly.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        _cgen_result += 1;
        return _cgen_result;
    }
    
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(18361));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.FirstByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(18344));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.SecondByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
