/*
 * Serializes a status, a 16-bit sequence number, a one-byte payload length and a payload of at
 * most PayloadCapacity bytes, and parses them back. PayloadLength decides how many payload bytes
 * are written, read, counted and printed, always capped at 32. PayloadToBytes uses serialLength to
 * size its buffer before serialize fills it. PayloadFromBytesAt builds a frame with a 32-byte
 * array and has deserialize fill it.
 */
using System;
using System.Linq;
using System.Text;

public class PayloadStatusFrame : IRecordSerializer {
    /// <summary>
    /// Highest number of payload bytes handled; the loops repeat it as the literal 32.
    /// </summary>
    public const uint PayloadCapacity = 32;

    private EnumCodec.OtpMtpStatus payloadStatus;   public EnumCodec.OtpMtpStatus PayloadStatus { get { return payloadStatus; } set { payloadStatus = value; } }
    private ushort payloadSequence;   public ushort PayloadSequence { get { return payloadSequence; } set { payloadSequence = value; } }
    private byte payloadLength;   public byte PayloadLength { get { return payloadLength; } set { payloadLength = value; } }
    private byte[] payloadData;   public byte[] PayloadData { get { return payloadData; } set { payloadData = value; } }
    //explicit parameterless constructor
    public PayloadStatusFrame() {
        // Preallocates at full capacity so any length byte up to 32 can be read without resizing.
        payloadData = new byte[32];
    }
    //full constructor
    public PayloadStatusFrame(EnumCodec.OtpMtpStatus status, ushort sequence, byte length, byte[] data) {
        payloadStatus = status;
        payloadSequence = sequence;
        payloadLength = length;
        // Keeps the caller's array without copying it, so later changes to that array show up in
        // serialized output. It must hold min(length, 32) elements.
        payloadData = data;
    }
    
   
    /// <summary>
    /// Buffer length follows serialLength, so it changes with both the status encoding and
    /// PayloadLength.
    /// </summary>
    public byte[] PayloadToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, PayloadStatus);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, PayloadSequence);
        // A PayloadLength of 0 writes no payload bytes; 50 writes only the first 32.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, PayloadLength); for (int i = 0; (i < PayloadLength)  && (i < 32); i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, PayloadData[i]);
        return _cgen_offset;
    }


    
    public static PayloadStatusFrame PayloadFromBytes(byte[] buffer)
    {	
        return PayloadFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// Hands back only the frame; the offset after it is lost unless deserialize is called
    /// directly.
    /// </summary>
    public static PayloadStatusFrame PayloadFromBytesAt(byte[] buffer, int offset){

        PayloadStatusFrame _cgen_this = new PayloadStatusFrame();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out payloadStatus);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out payloadSequence);
        // Fields are read in serialize's order. Once PayloadLength is known, the loop reads that
        // many bytes, up to 32, and leaves later elements unchanged.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out payloadLength); for (int i = 0; (i < PayloadLength)  && (i < 32); i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out payloadData[i]);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += EnumCodec.GetOtpMtpStatusLength(PayloadStatus);           // OtpMtpStatus
        needed += 2;                                          // UInt16
        needed += 1;                                           // Byte
        // Example: status length s and PayloadLength 12 give s + 2 + 1 + 12; PayloadLength 255
        // gives s + 35.
        needed += (int)Math.Min(PayloadLength, PayloadCapacity);          // data buffer

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        // The enum is appended with its default string form; the numeric fields that follow use
        // looked-up format strings.
        _cgen_out += StringLookup.GetString(21419); _cgen_out += PayloadStatus; _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21431); _cgen_out += StringLookup.GetString(23326) + PayloadSequence.ToString(StringLookup.GetString(23325)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21405); _cgen_out += StringLookup.GetString(23326) + PayloadLength.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        // Prints the same min(PayloadLength, 32) bytes that serialize writes.
        _cgen_out += StringLookup.GetString(22051); string _cgen_separator = StringLookup.GetString(23497); for (int i = 0; (i < PayloadLength) && (i < 32); i++) { _cgen_out += _cgen_separator; _cgen_out += StringLookup.GetString(23326) + PayloadData[i].ToString(StringLookup.GetString(23495)); _cgen_separator = StringLookup.GetString(23589);}_cgen_out += StringLookup.GetString(23479);
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;

    }
}
