/*
 * Holds one 32-bit register value and converts it to and from exactly 4 bytes via PrimitiveCodec.
 * serialLength is the constant 4, and ToBytes allocates that many bytes. FromBytesAt reads a new
 * instance starting at the given offset.
 */
using System;
public class RegisterValue: SerializableBase
{
    private uint registerValue;
    /*
     * Brief: Value read from device index
     * 0x0 - 9 byte MAC from I-Token
     * 0x1 - 10 byte Serial Number from I-Token
     * 0x2 - Utility Token + Oblania Release Version, CMT LP
     * 0x3 - Reserved
     */
    public uint Value {
        get { return registerValue;}
        set { registerValue = value;}
    }

   public RegisterValue()
   {
   }

    public RegisterValue(uint value)
    {
        this.registerValue = value;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // The value is written as a raw uint; which device index it came from is not stored in
        // this record.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest,_cgen_offset,this.Value);
        return _cgen_offset;
    }

    public static RegisterValue FromBytes(byte[] bytes) {
        return RegisterValue.FromBytesAt(bytes, 0);
    }

    public static RegisterValue FromBytesAt(byte[] bytes, int offset) {
        RegisterValue result = new RegisterValue();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Reading fills the field directly through out, replacing any earlier value.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.registerValue);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + 4;
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "val: ";
        // The value prints as eight hex digits, so 255 becomes 0x000000ff.
        _cgen_result_ = _cgen_result_ + "0x" + Value.ToString("x8");


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
