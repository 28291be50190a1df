/*
 * Carries a command byte, eight gain bytes and a force-write byte, laid out in that order as 10
 * bytes. serialLength is the fixed sum 1 + 8 + 1, so ToBytes always allocates 10 bytes.
 * deserialize reads the same order back and fills the existing gain array in place. No EnumCodec
 * value is involved: the token command and the force flag are plain bytes, and their values are
 * not checked here.
 */
using System;
public class GainSettingsRecord: SerializableBase
{
    public const uint GainCount = 8u;
    private  byte setToken;
    private byte[] gainData;
    private  byte forceGainWrite;
    /*
     * Brief: 0x51: setTokenDone, 0x52: setTokenUncali, 0x53: setTokenCali, 0xF4: setTokenErase
     */
    public byte SetToken {
        get { return setToken;}
        set { setToken = value;}
    }

    /*
     * Brief: RC1220 Calibration & Colortune Data, 64-bits
     */
    public byte[] GainData {
        get { return gainData;}
        set { gainData = value;}
    }

    /*
     * Brief: Only necessary for b) and c) - set to 0xC1 to program these in the OTP
     */
    public byte ForceGainWrite {
        get { return forceGainWrite;}
        set { forceGainWrite = value;}
    }

   public GainSettingsRecord()
   {
      // The 8-byte array exists so that deserialize, which writes gainData[i] in place, has
      // somewhere to store the gain bytes.
      this.gainData =  new byte[GainCount];
   }

    public GainSettingsRecord(byte setToken, byte[] gainData, byte forceGainWrite)
    {
        this.setToken = setToken;
        // gainData is kept by reference and must hold at least 8 bytes; a shorter array makes
        // serialize and ToString throw IndexOutOfRangeException.
        this.gainData = gainData;
        this.forceGainWrite = forceGainWrite;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // At offset 0, SetToken takes byte 0, the gains take bytes 1 to 8 and ForceGainWrite takes
        // byte 9.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.SetToken);
        for (var i=0; i<8; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.GainData[i]);
        }
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.ForceGainWrite);
        return _cgen_offset;
    }

    public static GainSettingsRecord FromBytes(byte[] bytes) {
        return GainSettingsRecord.FromBytesAt(bytes, 0);
    }

    public static GainSettingsRecord FromBytesAt(byte[] bytes, int offset) {
        GainSettingsRecord result = new GainSettingsRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.setToken);
        for (var i=0; i<8; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.gainData[i]);
        }
        // ForceGainWrite is read as a raw byte; no value gets special handling here.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.forceGainWrite);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        // Example: 1 for SetToken + 8 gain bytes + 1 for ForceGainWrite = 10.
        _cgen_bit_offset = _cgen_bit_offset + 1;
        _cgen_bit_offset = _cgen_bit_offset + 8;
        _cgen_bit_offset = _cgen_bit_offset + 1;
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "setToken: ";
        // Single bytes print as two lower-case hex digits, such as 0x51.
        _cgen_result_ = _cgen_result_ + "0x" + SetToken.ToString("x2");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "colortune_gain_data: ";
        var _cgen_prefix = "[";
        for (var i=0; i<8; i++) {
            _cgen_result_ = _cgen_result_ + _cgen_prefix;
            _cgen_result_ = _cgen_result_ + "0x" + GainData[i].ToString("x2");
            _cgen_prefix  = ", ";
        }
        _cgen_result_ = _cgen_result_ + "]";
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "force_gain_write: ";
        _cgen_result_ = _cgen_result_ + "0x" + ForceGainWrite.ToString("x2");


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
