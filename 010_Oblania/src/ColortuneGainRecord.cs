/*
 * Packs eight gain bytes followed by a token state into bytes and back. The layout is the eight
 * bytes in index order, then the state as EnumCodec encodes it. serialLength adds 8 to the state's
 * size, so ToBytes can allocate an exact buffer. Decoding writes into the existing gainData array,
 * so the record must own at least eight bytes before deserialize runs; the parameterless
 * constructor, which FromBytesAt uses, provides them.
 */
using System;
public class ColortuneGainRecord: SerializableBase
{
    public const uint GainCount = 8u;
    private byte[] gainData;
    private EnumCodec.TColortuneGainState tokenState;
    /*
     * Brief: RC1220 Calibration & Colortune Data, 64-bits
     */
    public byte[] GainData {
        get { return gainData;}
        set { gainData = value;}
    }

    /*
     * Brief: State of the token (P = programmed, C = programmed and calibrated, B = beneath counter)
     */
    public EnumCodec.TColortuneGainState TokenState {
        get { return tokenState;}
        set { tokenState = value;}
    }

   public ColortuneGainRecord()
   {
      // GainCount is 8, the same as the fixed loop bound in serialize, deserialize and ToString.
      this.gainData =  new byte[GainCount];
   }

    public ColortuneGainRecord(byte[] gainData, EnumCodec.TColortuneGainState tokenState)
    {
        // The caller's array is kept by reference, not copied, so later changes to it show in this
        // record. It needs at least 8 entries, or serialize and ToString throw
        // IndexOutOfRangeException.
        this.gainData = gainData;
        this.tokenState = tokenState;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Only indexes 0 to 7 are written; any bytes past the eighth in a longer array are
        // ignored.
        for (var i=0; i<8; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.GainData[i]);
        }
        _cgen_offset = EnumCodec.WriteColortuneGainState(_cgen_dest,_cgen_offset,this.TokenState);
        return _cgen_offset;
    }

    public static ColortuneGainRecord FromBytes(byte[] bytes) {
        return ColortuneGainRecord.FromBytesAt(bytes, 0);
    }

    public static ColortuneGainRecord FromBytesAt(byte[] bytes, int offset) {
        ColortuneGainRecord result = new ColortuneGainRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        for (var i=0; i<8; i++) {
            // Each byte is read straight into the current gainData array, replacing its contents
            // in place.
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.gainData[i]);
        }
        _cgen_offset = EnumCodec.ReadColortuneGainState(_cgen_src, _cgen_offset, out this.tokenState);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + 8;
        // Example: if EnumCodec reports one byte for the state, the record is 8 + 1 = 9 bytes.
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.SizeOfColortuneGainState(TokenState);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "colortune_gain_data: ";
        var _cgen_prefix = "[";
        for (var i=0; i<8; i++) {
            _cgen_result_ = _cgen_result_ + _cgen_prefix;
            // Each gain byte shows as two lower-case hex digits, so 10 becomes 0x0a.
            _cgen_result_ = _cgen_result_ + "0x" + GainData[i].ToString("x2");
            _cgen_prefix  = ", ";
        }
        _cgen_result_ = _cgen_result_ + "]";
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "token_state: ";
        _cgen_result_ = _cgen_result_ + TokenState;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
