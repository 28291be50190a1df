/*
 * Holds a count byte followed by up to four fader entries, and writes only as many entries as the
 * smaller of Count and four. serialize, deserialize and serialLength share that bound. So the
 * buffer ToBytes allocates matches what is written, and a reader consumes as many entries as the
 * writer produced. Entries are decoded in place, which is why the default constructor fills all
 * four slots before FromBytes runs.
 */
using System;

public class StatusGroup : IRecordSerializer
{
   /// <summary>
   /// EntryCount equals the array size and the loop cap, which the code writes as the literal 4.
   /// </summary>
   public const uint EntryCount = 4;
   private byte count_;
   private FaderCommandPayload[] entries_;
   public byte Count { get { return this.count_; } set { this.count_ = value; } }
   public FaderCommandPayload[] Entries { get { return this.entries_; } set { this.entries_ = value; } }
   public StatusGroup()
   {
      entries_ = new FaderCommandPayload[4];
      for (int i = 0; i < this.Entries.Length; ++i) { entries_[i] = new FaderCommandPayload(); }
   }
   /// <summary>
   /// The array is stored as given and needs at least min(count, 4) non-null entries for the codec
   /// methods.
   /// </summary>
   public StatusGroup(byte count, FaderCommandPayload[] entries)
   {
      this.count_ = count;
      this.entries_ = entries;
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
      for (int i = 0; i < this.Count && i < 4; ++i) { _cgen_offset = Entries[i].serialize(_cgen_dest, _cgen_offset); }
      return _cgen_offset;
   }
   public static StatusGroup FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static StatusGroup FromBytes(byte[] src, int src_offset)
   {
      var item = new StatusGroup();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count_);
      for (int i = 0; i < this.Count && i < 4; ++i) { _cgen_offset = Entries[i].deserialize(_cgen_src, _cgen_offset); }
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 1;
      // For Count 6 the result is 1 plus the sizes of entries 0 to 3; for Count 0 it is 1.
      for (int i = 0; i < this.Count && i < 4; ++i) { serialLength += Entries[i].serialLength(); }
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(22282);
      result += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22514);
      string sep = StringLookup.GetString(23497);
      for (int i = 0; i < this.Count; i++)
      {
         result += sep;
         result += Entries[i].ToString();
         sep = StringLookup.GetString(23589);
      }
      result += StringLookup.GetString(23479);
      result += StringLookup.GetString(24020);
      return result;
   }
}
