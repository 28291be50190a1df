/*
 * Treats ten bytes as one record and copies them one at a time, in index order, to and from a
 * buffer. The default constructor allocates the ten-byte array so FromBytes can fill it in place
 * through deserialize. ToBytes relies on serialLength reporting ten.
 */
using System;

public class FixedByteBlock : IRecordSerializer
{
   public const uint BlockSize = 10;
   private Byte[] bytes_;
   public Byte[] Bytes { get { return this.bytes_; } set { this.bytes_ = value; } }
   public FixedByteBlock()
   {
      bytes_ = new Byte[10];
   }
   /// <summary>
   /// The array is kept as passed, not copied, and serialize and ToString index elements 0 to 9, so
   /// it needs at least ten entries.
   /// </summary>
   public FixedByteBlock(Byte[] bytes)
   {
      this.bytes_ = bytes;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      for (int i = 0; i < 10; ++i) { _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)Bytes[i]); }
      return _cgen_offset;
   }
   public static FixedByteBlock FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static FixedByteBlock FromBytes(byte[] src, int src_offset)
   {
      var item = new FixedByteBlock();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      // Each byte is read by out into the existing array, which must be non-null with ten slots,
      // as the default constructor provides.
      for (int i = 0; i < 10; ++i) { _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out bytes_[i]); }
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 10;
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(22415);
      // The first element is preceded by this separator, and each later one by the string set at
      // the end of the loop.
      string sep = StringLookup.GetString(23497);
      for (int i = 0; i < 10; i++)
      {
         result += sep;
         result += StringLookup.GetString(23326) + Bytes[i].ToString(StringLookup.GetString(23495));
         sep = StringLookup.GetString(23589);
      }
      result += StringLookup.GetString(23479);
      result += StringLookup.GetString(24020);
      return result;
   }
}
