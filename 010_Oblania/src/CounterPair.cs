/*
 * Holds two unsigned 32-bit counters and converts them to and from an eight-byte buffer segment,
 * First before Second. serialize and deserialize chain offsets through BigEndianCodec, and each
 * call returns the position after the four bytes it handled. serialLength must stay equal to what
 * serialize writes, because ToBytes allocates exactly that many bytes.
 */
using System;

public class CounterPair : IRecordSerializer
{
   private UInt32 first_;
   private UInt32 second_;
   public UInt32 First { get { return this.first_; } set { this.first_ = value; } }
   public UInt32 Second { get { return this.second_; } set { this.second_ = value; } }
   public CounterPair()
   {
   }
   public CounterPair(UInt32 first, UInt32 second)
   {
      this.first_ = first;
      this.second_ = second;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      // Starting at offset 10, First fills bytes 10 to 13 and Second fills 14 to 17, and 18 is
      // returned for the next field.
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (System.UInt32)First);
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (System.UInt32)Second);
      return _cgen_offset;
   }
   public static CounterPair FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   /// <summary>
   /// The end offset from deserialize is dropped here, so a caller that reads further fields must
   /// call deserialize itself to learn where this record ends.
   /// </summary>
   public static CounterPair FromBytes(byte[] src, int src_offset)
   {
      var item = new CounterPair();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out first_);
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out second_);
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 4;
      serialLength += 4;
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(20574);
      result += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23549));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(20558);
      result += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23549));
      result += StringLookup.GetString(24020);
      return result;
   }
}
