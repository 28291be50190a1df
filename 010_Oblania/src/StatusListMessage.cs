/*
 * Encodes a list of status messages as one count byte followed by up to six StatusMessage records,
 * each written with its own serialize. The count is stored as set, but serialize, deserialize and
 * serialLength all stop at the smaller of Count and six. Writer, reader and size therefore agree
 * on how many records follow. The default constructor creates all six records so deserialize can
 * fill them in place.
 */
using System;

public class StatusListMessage : IRecordSerializer
{
   public const uint MaxItems = 6;
   private byte count_;
   private StatusMessage[] items_;
   public byte Count { get { return this.count_; } set { this.count_ = value; } }
   public StatusMessage[] Items { get { return this.items_; } set { this.items_ = value; } }
   public StatusListMessage()
   {
      items_ = new StatusMessage[6];
      for (int i = 0; i < this.Items.Length; ++i) { items_[i] = new StatusMessage(); }
   }
   /// <summary>
   /// Both values are kept as passed, and items needs at least min(count, 6) non-null elements
   /// before any codec method runs.
   /// </summary>
   public StatusListMessage(byte count, StatusMessage[] items)
   {
      this.count_ = count;
      this.items_ = items;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)Count);
      for (int i = 0; i < this.Count && i < 6; ++i) { _cgen_offset = Items[i].serialize(_cgen_dest, _cgen_offset); }
      return _cgen_offset;
   }
   public static StatusListMessage FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static StatusListMessage FromBytes(byte[] src, int src_offset)
   {
      var item = new StatusListMessage();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count_);
      // Each StatusMessage reports where it ended and the next one starts there, so a wrong length
      // in one record shifts every later one.
      for (int i = 0; i < this.Count && i < 6; ++i) { _cgen_offset = Items[i].deserialize(_cgen_src, _cgen_offset); }
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 1;
      // With Count 2 and records of 9 and 12 bytes, the length is 1 + 9 + 12 = 22.
      for (int i = 0; i < this.Count && i < 6; ++i) { serialLength += Items[i].serialLength(); }
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(22143);
      result += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22051);
      string sep = StringLookup.GetString(23497);
      // This loop is capped at 6, like serialize, so Count above the array length stays within it.
      for (int i = 0; i < this.Count && i < 6; i++)
      {
         result += sep;
         result += Items[i].ToString();
         sep = StringLookup.GetString(23589);
      }
      result += StringLookup.GetString(23479);
      result += StringLookup.GetString(24020);
      return result;
   }
}
