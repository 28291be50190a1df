/*
 * Wraps a single peripheral state to be set and encodes it with EnumCodec's WritePeripheralState,
 * ReadPeripheralState and GetPeripheralStateSize. ToBytes sizes its buffer from the current state
 * before serializing at offset 0. FromBytesAt decodes into a newly built record.
 */
using System;
public class PeripheralStateRecord: SerializableBase
{
    private EnumCodec.OblaniaPeripheralState peripheralState;
    /*
     * Brief: State to put the peripheral
     */
    public EnumCodec.OblaniaPeripheralState PeripheralState {
        get { return peripheralState;}
        set { peripheralState = value;}
    }

   public PeripheralStateRecord()
   {
   }

    public PeripheralStateRecord(EnumCodec.OblaniaPeripheralState peripheralState)
    {
        this.peripheralState = peripheralState;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // The state is passed to EnumCodec unchanged; no range check is made here.
        _cgen_offset = EnumCodec.WritePeripheralState(_cgen_dest,_cgen_offset,this.PeripheralState);
        return _cgen_offset;
    }

    public static PeripheralStateRecord FromBytes(byte[] bytes) {
        return PeripheralStateRecord.FromBytesAt(bytes, 0);
    }

    public static PeripheralStateRecord FromBytesAt(byte[] bytes, int offset) {
        PeripheralStateRecord result = new PeripheralStateRecord();
        // The end offset from deserialize is dropped; call deserialize itself when more data
        // follows.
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
        
        // The size comes from EnumCodec for the current state, so ToBytes relies on it matching
        // what WritePeripheralState writes.
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.GetPeripheralStateSize(PeripheralState);
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "pstate: ";
        _cgen_result_ = _cgen_result_ + PeripheralState;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
