/*
 * Combines a status, a code byte and a fixed 16-byte block into a flat form and parses them back.
 * EnumCodec handles the status and its length, so the size is that length plus 17.
 * FixedStatusToBytes allocates with serialLength and serializes. FixedStatusFromBytesAt uses the
 * parameterless constructor's 16-element block, which deserialize overwrites entirely. Unlike the
 * length-prefixed frames, no count field is stored, because the block size never changes.
 */
using System;
using System.Text;

public class StatusFixedFrame : IRecordSerializer {
    /// <summary>
    /// Block length; the literal 16 in the loops and in serialLength has to equal it.
    /// </summary>
    public const uint FrameBlockSize = 16;

    private EnumCodec.OtpMtpStatus frameStatus;   public EnumCodec.OtpMtpStatus FrameStatus { get { return frameStatus; } set { frameStatus = value; } }
    private byte frameCode;   public byte FrameCode { get { return frameCode; } set { frameCode = value; } }
    private byte[] frameBlock;   public byte[] FrameBlock { get { return frameBlock; } set { frameBlock = value; } }
    //explicit parameterless constructor
    public StatusFixedFrame() {
        // The block has to exist before deserialize runs, because deserialize assigns elements
        // rather than the array.
        frameBlock = new byte[16];
    }
    //full constructor
    public StatusFixedFrame(EnumCodec.OtpMtpStatus status, byte code, byte[] block) {
        frameStatus = status;
        frameCode = code;
        // The caller's block is kept by reference and must have at least 16 elements.
        frameBlock = block;
    }
    
   
    public byte[] FixedStatusToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, FrameStatus);
        // Writes all 16 block bytes after the code byte, whatever the array holds beyond them.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FrameCode); for (int i = 0; (i < 16); i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FrameBlock[i]);
        return _cgen_offset;
    }


    
    public static StatusFixedFrame FixedStatusFromBytes(byte[] buffer)
    {	
        return FixedStatusFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// The offset returned by deserialize is not surfaced to callers.
    /// </summary>
    public static StatusFixedFrame FixedStatusFromBytesAt(byte[] buffer, int offset){

        StatusFixedFrame _cgen_this = new StatusFixedFrame();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out frameStatus);
        // Reads every one of the 16 block bytes, so the source needs the status encoding plus 17
        // bytes from the offset.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out frameCode); for (int i = 0; (i < 16); i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out frameBlock[i]);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += EnumCodec.GetOtpMtpStatusLength(FrameStatus);           // OtpMtpStatus
        needed += 1;                                           // Byte
        // A status encoded in s bytes gives s + 1 + 16 = s + 17 in total.
        needed += 16;                                           // Byte block

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        _cgen_out += StringLookup.GetString(21419); _cgen_out += FrameStatus; _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21391); _cgen_out += StringLookup.GetString(23326) + FrameCode.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        // Prints all 16 block bytes, using a different separator before the first one than between
        // the others.
        _cgen_out += StringLookup.GetString(22051); string _cgen_separator = StringLookup.GetString(23497); for (int i = 0; i < 16; i++) { _cgen_out += _cgen_separator; _cgen_out += StringLookup.GetString(23326) + FrameBlock[i].ToString(StringLookup.GetString(23495)); _cgen_separator = StringLookup.GetString(23589);}_cgen_out += StringLookup.GetString(23479);
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;

    }
}
