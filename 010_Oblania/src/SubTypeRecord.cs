/// <summary>
/// Lays out a lead byte, an encoded sub-type value and a tail byte. The sub-type goes through
/// EnumCodec, and its size for a given value comes from GetSigWireSubTypeSize, so the record's
/// length and the tail byte's position vary with the value stored. serialize and deserialize keep
/// the order lead, sub-type, tail, each step using the offset returned by the step before.
/// </summary>
public class SubTypeRecord : IRecordSerializer {
    private byte leadByte;
    private EnumCodec.TSigWireSubType subType;
    private byte tailByte;
    public byte LeadByte {
        get {
            return this.leadByte;
        }
        set {
            this.leadByte = value;
        }
    }
    public EnumCodec.TSigWireSubType SubType {
        get {
            return this.subType;
        }
        set {
            this.subType = value;
        }
    }
    public byte TailByte {
        get {
            return this.tailByte;
        }
        set {
            this.tailByte = value;
        }
    }
    
    public SubTypeRecord() {
    }
    
    public SubTypeRecord(byte leadByte, EnumCodec.TSigWireSubType subType, byte tailByte) {
        this.leadByte = leadByte;
        this.subType = subType;
        this.tailByte = tailByte;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// The tail byte lands after the lead byte and the encoded sub-type; with a 2-byte encoding and
    /// offset 0 it is written at 3, and the returned offset is 4.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.LeadByte);
        _cgen_offset = EnumCodec.WriteSigWireSubType(_cgen_dest, _cgen_offset, this.SubType);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.TailByte);
        return _cgen_offset;
    }
    
    public static SubTypeRecord FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static SubTypeRecord FromBytes(byte[] data, int offset) {
        SubTypeRecord instance = new SubTypeRecord();
        instance.deserialize(data, offset);
        return instance;
    }
    
    /// <summary>
    /// The tail is read from wherever ReadSigWireSubType leaves the offset, so the sub-type must be
    /// decoded before the tail can be found.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.leadByte);
        _cgen_offset = EnumCodec.ReadSigWireSubType(_cgen_src, _cgen_offset, out this.subType);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.tailByte);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Computed from the current SubType; if SubType changes after a buffer has been sized, that
    /// buffer may no longer match.
    /// </summary>
    public int serialLength() {
        int _cgen_result = 0;
        _cgen_result += 1;
        _cgen_result += EnumCodec.GetSigWireSubTypeSize(this.SubType);
        _cgen_result += 1;
        return _cgen_result;
    }
    
    public override string ToString() {
        string _cgen_result = StringLookup.GetString(23614);
        _cgen_result = (_cgen_result + StringLookup.GetString(16503));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.LeadByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        _cgen_result = (_cgen_result + StringLookup.GetString(16506));
        // The enum is appended through its default ToString, unlike the byte fields, which use the
        // format id 23495.
        _cgen_result = ((_cgen_result + this.SubType)
                    + StringLookup.GetString(23589));
        _cgen_result = (_cgen_result + StringLookup.GetString(20845));
        _cgen_result = (_cgen_result 
                    + (StringLookup.GetString(23326)
                    + (this.TailByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020))));
        return _cgen_result;
    }
}
