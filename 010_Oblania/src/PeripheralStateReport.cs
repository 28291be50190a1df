/*
 * Reports the peripheral's current state using the same EnumCodec calls and layout as
 * PeripheralStateRecord, so a record and a report with equal states give the same bytes. serialize
 * writes the state at the given offset and returns the next one. deserialize reads it back into
 * this instance.
 */
using System;
public class PeripheralStateReport: SerializableBase
{
    private EnumCodec.OblaniaPeripheralState peripheralState;
    /*
     * Brief: Current state of the peripheral
     */
    public EnumCodec.OblaniaPeripheralState PeripheralState {
        get { return peripheralState;}
        set { peripheralState = value;}
    }

   public PeripheralStateReport()
   {
   }

    public PeripheralStateReport(EnumCodec.OblaniaPeripheralState peripheralState)
    {
        this.peripheralState = peripheralState;
    }

    public byte[] ToBytes() {
        // serialLength is taken before serialize, so the array is exactly the encoded state's
        // size.
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.WritePeripheralState(_cgen_dest,_cgen_offset,this.PeripheralState);
        return _cgen_offset;
    }

    public static PeripheralStateReport FromBytes(byte[] bytes) {
        return PeripheralStateReport.FromBytesAt(bytes, 0);
    }

    public static PeripheralStateReport FromBytesAt(byte[] bytes, int offset) {
        PeripheralStateReport result = new PeripheralStateReport();
        // The offset after the state is not passed back to the caller; only the decoded report is
        // returned.
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadPeripheralState(_cgen_src, _cgen_offset, out this.peripheralState);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.GetPeripheralStateSize(PeripheralState);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "pstate: ";
        // The label pstate is shared with PeripheralStateRecord, so ToString output does not tell
        // the two types apart.
        _cgen_result_ = _cgen_result_ + PeripheralState;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
