/*
 * Holds a 16-bit count followed by up to four DeviceIdentity entries; only the first min(Count, 4)
 * entries are serialized after the count. serialize, deserialize, serialLength and ToString all
 * use the same bound, so the allocated buffer, the written bytes and the decoded entries stay in
 * step. Entries at or past that bound are neither written nor read and keep whatever they held.
 */
using System;
public class LinearList: SerializableBase
{
    public const uint MaxLinears = 4u;
    private ushort count;
    private DeviceIdentity[] linears;
    /*
     * Brief: Number of token positions in EEPROM
     */
    public ushort Count {
        get { return count;}
        set { count = value;}
    }

    /*
     * Brief: Array that contains required information on installed RC1220
     */
    public DeviceIdentity[] Linears {
        get { return linears;}
        set { linears = value;}
    }

   public LinearList()
   {
      // All four slots get blank entries because deserialize decodes into existing objects rather
      // than creating them.
      this.linears =  new DeviceIdentity[MaxLinears];
      for (var __cgen_ar_external_structs=0; __cgen_ar_external_structs<Linears.Length; __cgen_ar_external_structs++) {
          Linears[__cgen_ar_external_structs] =  new DeviceIdentity();
      }
   }

    public LinearList(ushort count, DeviceIdentity[] linears)
    {
        this.count = count;
        this.linears = linears;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Count is written exactly as stored, even above four; Count 6 writes 6 followed by four
        // entries.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest,_cgen_offset,this.Count);
        for (ushort i=0; i<Count && i<4; i++) {
            _cgen_offset = Linears[i].Serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static LinearList FromBytes(byte[] bytes) {
        return LinearList.FromBytesAt(bytes, 0);
    }

    public static LinearList FromBytesAt(byte[] bytes, int offset) {
        LinearList result = new LinearList();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.count);
        for (ushort i=0; i<Count && i<4; i++) {
            // Decoding runs into Linears[i] in place, so entries beyond the decoded count keep
            // their earlier contents.
            _cgen_offset = Linears[i].Deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        _cgen_bit_offset = _cgen_bit_offset + 2;
        // Example: if each entry reports 29 bytes, Count 2 gives 2 + 29 + 29 = 60, and Count 0
        // gives just 2.
        for (ushort _cgen_rep_0=0; _cgen_rep_0<Count && _cgen_rep_0<4; _cgen_rep_0++) {
            _cgen_bit_offset = _cgen_bit_offset + Linears[_cgen_rep_0].SerialLength();
        }
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "count: ";
        _cgen_result_ = _cgen_result_ + "0x" + Count.ToString("x4");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "linears: ";
        var _cgen_prefix = "[";
        // This loop is capped at 4, like serialize.
        for (var __cgen_ar_etyser_element=0; __cgen_ar_etyser_element<Count && __cgen_ar_etyser_element<4; __cgen_ar_etyser_element++) {
            _cgen_result_ = _cgen_result_ + _cgen_prefix;
            _cgen_result_ = _cgen_result_ + Linears[__cgen_ar_etyser_element];
            _cgen_prefix  = ", ";
        }
        _cgen_result_ = _cgen_result_ + "]";

       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
