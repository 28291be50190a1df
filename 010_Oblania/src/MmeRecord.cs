/*
 * Encodes a 16-bit length followed by that many content bytes, at most 32, and decodes the same
 * layout into a fixed 32-byte buffer. serialize, deserialize, serialLength and ToString all cap
 * the byte count at MaxMmeLength, so the size ToBytes uses matches what serialize writes. Bytes of
 * Mme beyond Length are neither written nor read.
 */
using System;
public class MmeRecord: SerializableBase
{
    public const uint MaxMmeLength = 32u;
    private ushort length;
    private byte[] mme;
    /*
     * Brief: The length of the token file system image content in bytes, excluding the 16-bit length parameter itself
     * Range: 0-32
     */
    public ushort Length {
        get { return length;}
        set { length = value;}
    }

    /*
     * Brief: The actual token mme contents
     */
    public byte[] Mme {
        get { return mme;}
        set { mme = value;}
    }

   public MmeRecord()
   {
      // A 32-byte buffer covers the most bytes deserialize will ever read into it.
      this.mme =  new byte[MaxMmeLength];
   }

    public MmeRecord(ushort length, byte[] mme)
    {
        this.length = length;
        // mme is stored by reference and must hold at least min(length, 32) bytes.
        this.mme = mme;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Length is written as stored even above 32, while the loop writes at most 32 bytes;
        // Length 40 writes 40, then 32 bytes.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest,_cgen_offset,this.Length);
        for (ushort i=0; i<Length && i<32; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.Mme[i]);
        }
        return _cgen_offset;
    }

    public static MmeRecord FromBytes(byte[] bytes) {
        return MmeRecord.FromBytesAt(bytes, 0);
    }

    public static MmeRecord FromBytesAt(byte[] bytes, int offset) {
        MmeRecord result = new MmeRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.length);
        // A decoded Length above 32 reads only 32 bytes, and the returned offset points just past
        // the 32nd.
        for (ushort i=0; i<Length && i<32; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.mme[i]);
        }
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + 2;
        // Example: Length 5 gives 2 + 5 = 7 bytes, Length 0 gives 2, and Length 40 gives 2 + 32 =
        // 34.
        _cgen_bit_offset = _cgen_bit_offset + (int)System.Math.Min((uint)Length,MaxMmeLength);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "length: ";
        _cgen_result_ = _cgen_result_ + "0x" + Length.ToString("x4");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "mme: ";
        var _cgen_prefix = "[";
        // This loop runs to Length, capped at 32 like serialize.
        for (var i=0; i<Length && i<MaxMmeLength; i++) {
            _cgen_result_ = _cgen_result_ + _cgen_prefix;
            _cgen_result_ = _cgen_result_ + "0x" + Mme[i].ToString("x2");
            _cgen_prefix  = ", ";
        }
        _cgen_result_ = _cgen_result_ + "]";

       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
