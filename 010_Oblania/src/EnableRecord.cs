/*
 * Encodes a one-byte enable flag followed by a 4-byte unused word and decodes the same layout.
 * serialLength is the constant 1 + 4, so ToBytes always allocates 5 bytes. FromBytesAt fills a new
 * record via deserialize, starting at the given offset.
 */
using System;
public class EnableRecord: SerializableBase
{
    private  byte enable;
    private  uint unused;
    /*
     * Brief: boolean to signal that the enable bits are valid. If 0 (FALSE) use default values
     */
    public byte Enable {
        get { return enable;}
        set { enable = value;}
    }

    public uint Unused {
        get { return unused;}
        set { unused = value;}
    }

   public EnableRecord()
   {
   }

    public EnableRecord(byte enable, uint unused)
    {
        this.enable = enable;
        this.unused = unused;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.Enable);
        // The Unused word is written and read like any other field, so its value round-trips and
        // the record stays 5 bytes.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest,_cgen_offset,this.Unused);
        return _cgen_offset;
    }

    public static EnableRecord FromBytes(byte[] bytes) {
        return EnableRecord.FromBytesAt(bytes, 0);
    }

    public static EnableRecord FromBytesAt(byte[] bytes, int offset) {
        EnableRecord result = new EnableRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Enable is read back as the raw byte; nothing here checks it or applies the defaults the
        // flag refers to.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.enable);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.unused);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + 1;
        _cgen_bit_offset = _cgen_bit_offset + 4;
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "enable: ";
        // Enable prints as two hex digits and Unused as eight, so 1 and 0 give 0x01 and
        // 0x00000000.
        _cgen_result_ = _cgen_result_ + "0x" + Enable.ToString("x2");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "unused: ";
        _cgen_result_ = _cgen_result_ + "0x" + Unused.ToString("x8");


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
