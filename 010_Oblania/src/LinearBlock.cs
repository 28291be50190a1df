/*
 * Pairs a token count and a current position, each 2 bytes, with one embedded DeviceIdentity, and
 * serializes them in that order. After the two counters, serialize and deserialize hand the
 * running offset to the DeviceIdentity's Serialize and Deserialize, so the nested bytes follow
 * directly. serialLength is 4 plus the nested SerialLength. Total and Position are stored as
 * given; nothing here ties Position to Total or to the DeviceIdentity's own Position field.
 */
using System;
public class LinearBlock: SerializableBase
{
    private ushort total;
    private ushort position;
    private DeviceIdentity linear;
    /*
     * Brief: Number of installed tokens
     */
    public ushort Total {
        get { return total;}
        set { total = value;}
    }

    /*
     * Brief: Actual memory position of the current token
     */
    public ushort Position {
        get { return position;}
        set { position = value;}
    }

    /*
     * Brief: Structure that contains required information on installed RC1220
     */
    public DeviceIdentity Linear {
        get { return linear;}
        set { linear = value;}
    }

   public LinearBlock()
   {
      // Deserialize fills this DeviceIdentity in place, so a blank one must exist before
      // FromBytesAt reads into it.
      this.linear =  new DeviceIdentity();
   }

    public LinearBlock(ushort total, ushort position, DeviceIdentity linear)
    {
        this.total = total;
        this.position = position;
        // linear must not be null, since serialize, serialLength and ToString all call into it.
        this.linear = linear;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest,_cgen_offset,this.Total);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest,_cgen_offset,this.Position);
        // The offset the nested Serialize returns becomes this method's result, marking the end of
        // the whole block.
        _cgen_offset = this.Linear.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static LinearBlock FromBytes(byte[] bytes) {
        return LinearBlock.FromBytesAt(bytes, 0);
    }

    public static LinearBlock FromBytesAt(byte[] bytes, int offset) {
        LinearBlock result = new LinearBlock();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.total);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.position);
        _cgen_offset = this.Linear.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        // Example: if the DeviceIdentity reports 29 bytes, the block is 2 + 2 + 29 = 33 bytes.
        _cgen_bit_offset = _cgen_bit_offset + 2;
        _cgen_bit_offset = _cgen_bit_offset + 2;
        _cgen_bit_offset = _cgen_bit_offset + this.Linear.SerialLength();
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "total: ";
        // The 16-bit counters print as four hex digits, so 3 becomes 0x0003.
        _cgen_result_ = _cgen_result_ + "0x" + Total.ToString("x4");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "position: ";
        _cgen_result_ = _cgen_result_ + "0x" + Position.ToString("x4");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "linear: ";
        // The nested ToString ends with a newline, so that newline appears just before this
        // record's closing brace.
        _cgen_result_ = _cgen_result_ + Linear;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
