using System;



/// <summary>
/// Two big-endian 16-bit words, 4 bytes in total.
/// </summary>
public class DualWordPayload : IColumnSerializer {

    private ushort _firstWord;
    private ushort _secondWord;
    
    
    #region Accessors

    public ushort FirstWord { 
        get { return _firstWord; } set { _firstWord = value; } 
    }
    public ushort SecondWord { 
        get { return _secondWord; } set { _secondWord = value; } 
    }
    #endregion
    #region Constructors

    public DualWordPayload() {
    }

    
    public DualWordPayload(ushort firstWord, ushort secondWord) {
        _firstWord = firstWord;
        _secondWord = secondWord;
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
        // FirstWord comes first; swapping these two lines would change the wire layout.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FirstWord);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SecondWord);
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static DualWordPayload Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static DualWordPayload ParseAt(byte[] _cgen_src, int _cgen_offset) {
        DualWordPayload _cgen_msg = new DualWordPayload();
        _cgen_msg.ReadColumn(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadColumn(byte[] _cgen_src, int _cgen_offset) {
        // Reads the words in the order they are written; no bounds check happens here, so the
        // source must hold 4 bytes from the offset.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _firstWord);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _secondWord);
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int ColumnLength() {
        int length = 0;
        length += 2;
        length += 2;
        return length;
    }
    
    #endregion

    #region String Handling

    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(32726);
        @__result__ = @__result__ + StringLookup.GetString(23326) + FirstWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(20161);
        @__result__ = @__result__ + StringLookup.GetString(23326) + SecondWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
