using System;



/// <summary>
/// Value is never serialized: the encoding is zero bytes and reading leaves Value unchanged.
/// </summary>
public class IntValuePayload2 : IColumnSerializer {

    private int _value;
    
    
    #region Accessors

    public int Value { 
        get { return _value; } set { _value = value; } 
    }
    #endregion
    #region Constructors

    public IntValuePayload2() {
    }
    #endregion

    #region Serialization/Deserialization

    
    /**
     * Serialize the contents of this message into the byte array
     * <p>
     * @return a packed message
     */
     public byte[] ToBytes() {
        byte[] bytebuf = new byte[ColumnLength()];
        WriteColumn(bytebuf, 0);
        return bytebuf;
     }

    /** <p>
     * @aparam _cgen_dest
     * @aparam _cgen_offset */
    public int WriteColumn(byte[] _cgen_dest, int _cgen_offset) {
        // Writes nothing and returns the offset unchanged.
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static IntValuePayload2 Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static IntValuePayload2 ParseAt(byte[] _cgen_src, int _cgen_offset) {
        IntValuePayload2 _cgen_msg = new IntValuePayload2();
        _cgen_msg.ReadColumn(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadColumn(byte[] _cgen_src, int _cgen_offset) {
        // Consumes no bytes, so Value keeps its default of 0 after parsing.
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int ColumnLength() {
        // Zero, so ToBytes returns an empty array.
        int length = 0;
        return length;
    }
    
    #endregion

    #region String Handling

    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
