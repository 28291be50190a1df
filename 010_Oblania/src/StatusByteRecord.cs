/*
 * Pairs a status value with one byte and converts them to and from a flat form. EnumCodec writes
 * and reads the status and supplies its encoded length, so the record's size depends on the status
 * plus one byte. ByteRecordToBytes allocates from serialLength before it serializes.
 * ByteRecordFromBytesAt deserializes into a blank record.
 */
using System;
using System.Text;

public class StatusByteRecord : IRecordSerializer {
    private EnumCodec.OtpMtpStatus byteStatus;   public EnumCodec.OtpMtpStatus ByteStatus { get { return byteStatus; } set { byteStatus = value; } }
    private byte byteValue;   public byte ByteValue { get { return byteValue; } set { byteValue = value; } }  
    //explicit parameterless constructor
    public StatusByteRecord() {
    }
    //full constructor
    public StatusByteRecord(EnumCodec.OtpMtpStatus status, byte value) {
        byteStatus = status;
        byteValue = value;
    }
    
   
    /// <summary>
    /// The array length comes from serialLength, so it follows whatever length EnumCodec reports
    /// for the current status.
    /// </summary>
    public byte[] ByteRecordToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The status goes first; the offset EnumCodec returns places the value byte right after
        // it.
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, ByteStatus);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ByteValue);
        return _cgen_offset;
    }


    
    public static StatusByteRecord ByteRecordFromBytes(byte[] buffer)
    {	
        return ByteRecordFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// The offset from deserialize is discarded here.
    /// </summary>
    public static StatusByteRecord ByteRecordFromBytesAt(byte[] buffer, int offset){

        StatusByteRecord _cgen_this = new StatusByteRecord();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Decoding mirrors serialize: the status first, then one byte at the offset EnumCodec
        // returns.
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out byteStatus);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out byteValue);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        // A status encoded in s bytes gives a total of s + 1.
        needed += EnumCodec.GetOtpMtpStatusLength(ByteStatus);           // OtpMtpStatus
        needed += 1;                                           // Byte

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        // The status is added through default enum-to-string conversion.
        _cgen_out += StringLookup.GetString(19569); _cgen_out += ByteStatus; _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21391); _cgen_out += StringLookup.GetString(23326) + ByteValue.ToString(StringLookup.GetString(23495));
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;
    }
}
