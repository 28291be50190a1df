/*
 * Packs a status value, a 16-bit sequence, a one-byte length and up to 32 data bytes into a flat
 * form, and reads them back. EnumCodec encodes the status and reports its encoded length, and that
 * length feeds serialLength along with ExtLength. ExtStatusToBytes allocates from serialLength and
 * then serializes. ExtStatusFromBytesAt deserializes into a new frame's preallocated array. Every
 * path caps the data count at 32, so size, bytes written and text output agree.
 */
using System;
using System.Linq;
using System.Text;

public class ExtendedStatusFrame : IRecordSerializer {
    /// <summary>
    /// Cap on data bytes per frame; the loops use the same value as the literal 32.
    /// </summary>
    public const uint ExtDataCapacity = 32;

    private EnumCodec.OtpMtpStatus extStatus;   public EnumCodec.OtpMtpStatus ExtStatus { get { return extStatus; } set { extStatus = value; } }
    private ushort extSequence;   public ushort ExtSequence { get { return extSequence; } set { extSequence = value; } }
    private byte extLength;   public byte ExtLength { get { return extLength; } set { extLength = value; } }
    private byte[] extData;   public byte[] ExtData { get { return extData; } set { extData = value; } }
    //explicit parameterless constructor
    public ExtendedStatusFrame() {
        // Gives deserialize a 32-element array to fill in place; after a read, elements past
        // ExtLength are still zero.
        extData = new byte[32];
    }
    //full constructor
    public ExtendedStatusFrame(EnumCodec.OtpMtpStatus status, ushort sequence, byte length, byte[] data) {
        extStatus = status;
        extSequence = sequence;
        extLength = length;
        // Keeps the caller's array itself; it must have at least min(length, 32) elements or
        // serialize and ToString index past its end.
        extData = data;
    }
    
   
    public byte[] ExtStatusToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, ExtStatus);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ExtSequence);
        // Only a single byte carries the count, then that many data bytes follow: ExtLength 5
        // writes 5 of them, and ExtLength 200 writes 32.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ExtLength); for (int i = 0; (i < ExtLength)  && (i < 32); i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ExtData[i]);
        return _cgen_offset;
    }


    
    public static ExtendedStatusFrame ExtStatusFromBytes(byte[] buffer)
    {	
        return ExtStatusFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// The offset returned by deserialize is not passed back to the caller.
    /// </summary>
    public static ExtendedStatusFrame ExtStatusFromBytesAt(byte[] buffer, int offset){

        ExtendedStatusFrame _cgen_this = new ExtendedStatusFrame();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The status is decoded first, and the offset EnumCodec returns places the sequence.
        // ExtLength must be decoded before the loop that uses it.
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out extStatus);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out extSequence);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out extLength); for (int i = 0; (i < ExtLength)  && (i < 32); i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out extData[i]);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += EnumCodec.GetOtpMtpStatusLength(ExtStatus);           // OtpMtpStatus
        needed += 2;                                          // UInt16
        needed += 1;                                           // Byte
        // With a status that encodes to s bytes and ExtLength 5, the total is s + 2 + 1 + 5.
        needed += (int)Math.Min(ExtLength, ExtDataCapacity);          // data buffer

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        // The enum value is appended through its default string conversion rather than a format
        // string.
        _cgen_out += StringLookup.GetString(21419); _cgen_out += ExtStatus; _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(19552); _cgen_out += StringLookup.GetString(23326) + ExtSequence.ToString(StringLookup.GetString(23325)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21405); _cgen_out += StringLookup.GetString(23326) + ExtLength.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        // The loop bound mirrors serialize, so only the data bytes that go on the wire are
        // printed.
        _cgen_out += StringLookup.GetString(22051); string _cgen_separator = StringLookup.GetString(23497); for (int i = 0; (i < ExtLength) && (i < 32); i++) { _cgen_out += _cgen_separator; _cgen_out += StringLookup.GetString(23326) + ExtData[i].ToString(StringLookup.GetString(23495)); _cgen_separator = StringLookup.GetString(23589);}_cgen_out += StringLookup.GetString(23479);
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;

    }
}
