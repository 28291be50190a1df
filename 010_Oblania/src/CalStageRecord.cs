/*
 * Holds one calibrate-and-verify stage and converts it to and from bytes, with EnumCodec doing the
 * encoding, sizing and decoding of the stage. ToBytes asks serialLength for the size, allocates
 * that many bytes and fills them with serialize at offset 0. FromBytes and FromBytesAt build an
 * empty record and fill it through deserialize.
 */
using System;
public class CalStageRecord: SerializableBase
{
    private EnumCodec.CalStage stage;
    /*
     * Brief: Stage of calibrate and verify
     */
    public EnumCodec.CalStage Stage {
        get { return stage;}
        set { stage = value;}
    }

   public CalStageRecord()
   {
   }

    public CalStageRecord(EnumCodec.CalStage stage)
    {
        this.stage = stage;
    }

    public byte[] ToBytes() {
        // The buffer is sized from the current Stage, so the array is filled with no spare room
        // only if serialize writes exactly serialLength bytes for that stage.
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteCalStage(_cgen_dest,_cgen_offset,this.Stage);
        return _cgen_offset;
    }

    public static CalStageRecord FromBytes(byte[] bytes) {
        return CalStageRecord.FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// FromBytesAt drops the offset that deserialize returns; call deserialize directly when the
    /// bytes that follow must also be read.
    /// </summary>
    public static CalStageRecord FromBytesAt(byte[] bytes, int offset) {
        CalStageRecord result = new CalStageRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadCalStage(_cgen_src, _cgen_offset, out this.stage);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.GetCalStageSize(Stage);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "stage: ";
        _cgen_result_ = _cgen_result_ + Stage;


       // The text ends with a newline after the closing brace, and that newline also lands inside
       // any outer record that embeds this string.
       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
