/*
 * Encodes a frame header as an opcode tag, a one-byte flags field and a 16-bit length, in that
 * order, and decodes it back. ToBytes sizes a buffer with GetSerializedLength and fills it with
 * WriteTo; Parse and ParseAt build an empty header and let ReadFrom set its fields. Each codec
 * call returns the offset past its field, which the next call uses, so the three serialization
 * methods must keep the same order. ToString lists the three fields.
 */
using System;



public class SerialFrameHeader {

    private EnumCodec.SerialOpcode _opcode;
    private byte _flags;
    /// <summary>
    /// Stored and encoded as given; nothing here checks it against the size of any data that
    /// follows the header.
    /// </summary>
    private ushort _length;
    
    
    #region Accessors

    public EnumCodec.SerialOpcode Opcode { 
        get { return _opcode; } set { _opcode = value; } 
    }
    public byte Flags { 
        get { return _flags; } set { _flags = value; } 
    }
    public ushort Length { 
        get { return _length; } set { _length = value; } 
    }
    #endregion
    #region Constructors

    public SerialFrameHeader() {
    }

    
    public SerialFrameHeader(EnumCodec.SerialOpcode opcode, byte flags, ushort length) {
        _opcode = opcode;
        _flags = flags;
        _length = length;
    }
    
    #endregion

    #region Serialization/Deserialization

    
    /**
     * Serialize the contents of this message into the byte array
     * <p>
     * @return a packed message
     */
     public byte[] ToBytes() {
        byte[] bytebuf = new byte[GetSerializedLength()];
        WriteTo(bytebuf, 0);
        return bytebuf;
     }

    /** <p>
     * @aparam _cgen_dest
     * @aparam _cgen_offset */
    public int WriteTo(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteSerialOpcode(_cgen_dest, _cgen_offset, Opcode);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
        // The returned offset points past the length field, where a caller can place the frame's
        // data.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Length);
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static SerialFrameHeader Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static SerialFrameHeader ParseAt(byte[] _cgen_src, int _cgen_offset) {
        SerialFrameHeader _cgen_msg = new SerialFrameHeader();
        // ReadFrom's end offset is discarded; use ReadFrom directly to learn where the data after
        // the header begins.
        _cgen_msg.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadFrom(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadSerialOpcode(_cgen_src, _cgen_offset, out _opcode);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _flags);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _length);
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int GetSerializedLength() {
        int length = 0;
        // Only the opcode's width depends on a value: if GetSerialOpcodeSize returned 1, the
        // header would be 1 + 1 + 2 = 4 bytes.
        length += EnumCodec.GetSerialOpcodeSize(Opcode);
        length += 1;
        length += 2;
        return length;
    }
    
    #endregion

    #region String Handling

    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
        @__result__ += StringLookup.GetString(23612);
        @__result__ += ((System.Object)Opcode).ToString();
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(22143);
        // Flags and Length are formatted with different format strings fetched by id, so they need
        // not look alike in the output.
        @__result__ = @__result__ + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        @__result__ += StringLookup.GetString(23589);
        @__result__ += StringLookup.GetString(96056);
        @__result__ = @__result__ + StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
