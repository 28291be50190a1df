using System;




namespace Oblania.Generated {
//! OblaniaEUI64
public partial class OblaniaEUI64 {

    /// <summary>
    /// Fixed identifier length in bytes; the loops below hard-code 8 rather than using this
    /// constant.
    /// </summary>
    public const uint VALUE_MAX_ELEMS = 8;
    
    // Instance Variables
    private byte[] _value;
    
    
    // Accessors
    public byte[] value { 
        get { return _value; } set { _value = value; } 
    }
    
    // Constructors
    public OblaniaEUI64() {
        // Preallocated so that deserialize can write into it by index.
        _value = new byte[8];
    }

    /// <summary>
    /// Stores the given array itself with no length check; serialize reads indices 0 to 7, so the
    /// array needs at least 8 bytes.
    /// </summary>
    public OblaniaEUI64(byte[] value) {
        _value = value;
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
        // Always writes exactly 8 bytes, most significant first, in array order.
        for(int i = 0; i < 8; i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, value[i]);
        }
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static OblaniaEUI64 deserialize(byte[] _cgen_src) {
        return deserialize_in(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static OblaniaEUI64 deserialize_in(byte[] _cgen_src, int _cgen_offset) {
        OblaniaEUI64 _cgen_msg = new OblaniaEUI64();
        _cgen_msg.deserialize(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for(int i = 0; i < 8; i++) {
            // Fills the existing array in place, so it must already hold 8 elements.
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _value[i]);
        }
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int serialLength() {
        int length = 0;
        // Always 8, whatever the length of the value array.
        length += 8;
        return length;
    }

    // String Handling
    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(20845);
        string seperator = StringLookup.GetString(23497);
        // The separator is set after each byte, so none comes before the first.
        for(int i = 0; i < 8; i++) {
            @__result__ += seperator;
            @__result__ = @__result__ + StringLookup.GetString(23326) + value[i].ToString(StringLookup.GetString(23495));
            seperator = StringLookup.GetString(23589);;
        }
        @__result__ += StringLookup.GetString(23479);
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }
    
}

}
