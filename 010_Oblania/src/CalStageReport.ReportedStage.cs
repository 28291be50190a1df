/*
 * Carries a calibrate-and-verify stage as a report and uses the same EnumCodec calls as
 * CalStageRecord, so both types give identical bytes for an equal stage. ToBytes allocates
 * serialLength bytes and serializes at offset 0. FromBytes and FromBytesAt construct an empty
 * report and fill it via deserialize.
 */
using System;
public class CalStageReport: SerializableBase
{
    private EnumCodec.CalStage stage;
    /*
     * Brief: Stage of calibrate and verify
     */
    public EnumCodec.CalStage Stage {
        get { return stage;}
        set { stage = value;}
    }

   public CalStageReport()
   {
   }

    public CalStageReport(EnumCodec.CalStage stage)
    {
        this.stage = stage;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // The offset EnumCodec returns is handed straight back, so a caller can chain another
        // field right after the stage.
        _cgen_offset = EnumCodec.WriteCalStage(_cgen_dest,_cgen_offset,this.Stage);
        return _cgen_offset;
    }

    public static CalStageReport FromBytes(byte[] bytes) {
        return CalStageReport.FromBytesAt(bytes, 0);
    }

    public static CalStageReport FromBytesAt(byte[] bytes, int offset) {
        CalStageReport result = new CalStageReport();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // The stage is decoded through out straight into the field, replacing whatever the report
        // held before.
        _cgen_offset = EnumCodec.ReadCalStage(_cgen_src, _cgen_offset, out this.stage);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        // The size comes from EnumCodec for the current Stage rather than from a fixed count.
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.GetCalStageSize(Stage);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "stage: ";
        // Stage is appended through its own string conversion, with no hex formatting, unlike the
        // numeric fields in the other records.
        _cgen_result_ = _cgen_result_ + Stage;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
