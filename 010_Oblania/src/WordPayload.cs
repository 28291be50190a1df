using System;



/// <summary>
/// One big-endian 16-bit word.
/// </summary>
public class WordPayload : IColumnSerializer {

    private ushort _word;
    
    
    #region Accessors

    public ushort Word { 
        get { return _word; } set { _word = value; } 
    }
    #endregion
    #region Constructors

    public WordPayload() {
    }

    
    public WordPayload(ushort word) {
        _word = word;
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
        // For example, 0x1234 is written as 0x12 then 0x34, and the offset advances by 2.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Word);
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static WordPayload Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static WordPayload ParseAt(byte[] _cgen_src, int _cgen_offset) {
        WordPayload _cgen_msg = new WordPayload();
        _cgen_msg.ReadColumn(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadColumn(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _word);
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int ColumnLength() {
        // Always 2 bytes.
        int length = 0;
        length += 2;
        return length;
    }
    
    #endregion

    #region String Handling

    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(32726);
        @__result__ = @__result__ + StringLookup.GetString(23326) + Word.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
