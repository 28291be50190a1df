/*
 * Encodes five fields into a flat byte layout and decodes them back, always in the order
 * FirstWord, SecondWord, Kind, ThirdWord, FourthWord. ToBytes asks ColumnLength for the size,
 * allocates exactly that many bytes and fills them from offset 0 with WriteColumn. Parse and
 * ParseAt build an empty instance and let ReadColumn fill its fields in place. Each codec call
 * takes the current offset and returns the offset just past its field, which feeds the next call,
 * so WriteColumn, ReadColumn and ColumnLength must list the fields in the same order with matching
 * sizes.
 */
using System;



public class InterfaceDescriptor : IColumnSerializer {

    private ushort _firstWord;
    private ushort _secondWord;
    /// <summary>
    /// The interface-type tag; its encoded width is not fixed here but comes from
    /// EnumCodec.GetInterfaceTypeSize, so this value affects the total length.
    /// </summary>
    private EnumCodec.InterfaceType _kind;
    private ushort _thirdWord;
    private ushort _fourthWord;
    
    
    #region Accessors

    public ushort FirstWord { 
        get { return _firstWord; } set { _firstWord = value; } 
    }
    public ushort SecondWord { 
        get { return _secondWord; } set { _secondWord = value; } 
    }
    public EnumCodec.InterfaceType Kind { 
        get { return _kind; } set { _kind = value; } 
    }
    public ushort ThirdWord { 
        get { return _thirdWord; } set { _thirdWord = value; } 
    }
    public ushort FourthWord { 
        get { return _fourthWord; } set { _fourthWord = value; } 
    }
    #endregion
    #region Constructors

    public InterfaceDescriptor() {
    }

    
    /// <summary>
    /// Arguments follow the serialized field order, with the tag between the second and third
    /// words.
    /// </summary>
    public InterfaceDescriptor(ushort firstWord, ushort secondWord, EnumCodec.InterfaceType kind, ushort thirdWord, ushort fourthWord) {
        _firstWord = firstWord;
        _secondWord = secondWord;
        _kind = kind;
        _thirdWord = thirdWord;
        _fourthWord = fourthWord;
    }
    
    #endregion

    #region Serialization/Deserialization

    
    /**
     * Serialize the contents of this message into the byte array
     * <p>
     * @return a packed message
     */
     public byte[] ToBytes() {
        // WriteColumn's end offset is dropped because it equals the buffer length as long as
        // ColumnLength and WriteColumn agree.
        byte[] bytebuf = new byte[ColumnLength()];
        WriteColumn(bytebuf, 0);
        return bytebuf;
     }

    /** <p>
     * @aparam _cgen_dest
     * @aparam _cgen_offset */
    public int WriteColumn(byte[] _cgen_dest, int _cgen_offset) {
        // The returned offset points past FourthWord, so a caller can append more data to the same
        // buffer there.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FirstWord);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SecondWord);
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, Kind);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ThirdWord);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FourthWord);
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static InterfaceDescriptor Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static InterfaceDescriptor ParseAt(byte[] _cgen_src, int _cgen_offset) {
        InterfaceDescriptor _cgen_msg = new InterfaceDescriptor();
        // ReadColumn's end offset is discarded; a caller that needs to know where the next field
        // starts must call ReadColumn on an instance directly.
        _cgen_msg.ReadColumn(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadColumn(byte[] _cgen_src, int _cgen_offset) {
        // Reads straight into the backing fields through out parameters, in the same order
        // WriteColumn writes them, so a round trip restores every field.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _firstWord);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _secondWord);
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _kind);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _thirdWord);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _fourthWord);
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
        // Four two-byte words plus the tag's size: if GetInterfaceTypeSize returned 1 for Kind,
        // the total would be 2 + 2 + 1 + 2 + 2 = 9.
        length += EnumCodec.GetInterfaceTypeSize(Kind);
        length += 2;
        length += 2;
        return length;
    }
    
    #endregion

    #region String Handling

    /// <summary>
    /// Each ushort is appended after a prefix string and formatted with the format string fetched
    /// by id; Kind goes through the boxed enum's ToString, which gives the member name, or the
    /// number when the value is not a defined member.
    /// </summary>
    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(32726);
        @__result__ = @__result__ + StringLookup.GetString(23326) + FirstWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(20161);
        @__result__ = @__result__ + StringLookup.GetString(23326) + SecondWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(32750);
        @__result__ += ((System.Object)Kind).ToString();
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(22349);
        @__result__ = @__result__ + StringLookup.GetString(23326) + ThirdWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(96047);
        @__result__ = @__result__ + StringLookup.GetString(23326) + FourthWord.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
