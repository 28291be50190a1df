using System;




namespace Oblania.Generated {
//! OblaniaStatus
public class OblaniaStatus {

    // Instance Variables
    private EnumCodec.OblaniaStatusCode _oblaniaStatus;
    /// <summary>
    /// A 16-bit detail code that follows the status code on the wire.
    /// </summary>
    private ushort _innerStatus;
    
    
    // Accessors
    public EnumCodec.OblaniaStatusCode oblaniaStatus { 
        get { return _oblaniaStatus; } set { _oblaniaStatus = value; } 
    }
    public ushort innerStatus { 
        get { return _innerStatus; } set { _innerStatus = value; } 
    }
    
    // Constructors
    public OblaniaStatus() {
    }

    
    public OblaniaStatus(EnumCodec.OblaniaStatusCode oblaniaStatus, ushort innerStatus) {
        _oblaniaStatus = oblaniaStatus;
        _innerStatus = innerStatus;
    }
    
    // Serialization/Deserialization

    /**
     * Serialize the contents of this message into the byte array
     * <p>
     * @return a packed message
     */
     public byte[] serialize() {
        byte[] bytebuf = new byte[serialLength()];
        serialize(bytebuf, 0);
        return bytebuf;
     }

    /** <p>
     * @aparam _cgen_dest
     * @aparam _cgen_offset */
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Status code first, then innerStatus as a big-endian 16-bit word.
        _cgen_offset = EnumCodec.WriteOblaniaStatusCode(_cgen_dest, _cgen_offset, oblaniaStatus);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, innerStatus);
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static OblaniaStatus deserialize(byte[] _cgen_src) {
        return deserialize_in(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static OblaniaStatus deserialize_in(byte[] _cgen_src, int _cgen_offset) {
        OblaniaStatus _cgen_msg = new OblaniaStatus();
        _cgen_msg.deserialize(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads the fields in the same order serialize writes them.
        _cgen_offset = EnumCodec.ReadOblaniaStatusCode(_cgen_src, _cgen_offset, out _oblaniaStatus);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _innerStatus);
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int serialLength() {
        // Status code size plus 2; with a one-byte code this gives 3.
        int length = 0;
        length += EnumCodec.GetOblaniaStatusCodeSize(oblaniaStatus);
        length += 2;
        return length;
    }

    // String Handling
    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(96016);
        @__result__ += ((System.Object)oblaniaStatus).ToString();
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(96002);
        @__result__ = @__result__ + StringLookup.GetString(23326) + innerStatus.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }
    
}

}
