/*
 * Wraps one byte as a record that is always one byte long when written to or read from a buffer.
 * ToBytes sizes a new array with serialLength and fills it through serialize. FromBytes builds an
 * empty instance and fills it through deserialize. Both codec methods take a start offset and
 * return the offset just past the byte, so calls can chain inside larger records.
 */
using System;

public class ByteValue3 : IRecordSerializer
{
   private byte value_;
   public byte Value { get { return this.value_; } set { this.value_ = value; } }
   public ByteValue3()
   {
   }
   public ByteValue3(byte value)
   {
      this.value_ = value;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)Value);
      return _cgen_offset;
   }
   public static ByteValue3 FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static ByteValue3 FromBytes(byte[] src, int src_offset)
   {
      var item = new ByteValue3();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      // Reads straight into the backing field through out, so the Value setter never runs.
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out value_);
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 1;
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(22406);
      result += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(24020);
      return result;
   }
}
