/*
 * Encodes a lamp-state record made of a nested header, several scalar fields, an enum and up to
 * three fader entries, in one field order shared by serialize, deserialize and serialLength. The
 * item count byte is stored as set, but every codec loop stops at the smaller of ItemCount and
 * three. A count of 5 therefore writes, reads and sizes only three entries, and writer and reader
 * still agree. The header and item objects are filled in place, so the default constructor
 * allocates them before FromBytes calls deserialize.
 */
using System;

public class LampStateRecord : IRecordSerializer
{
   /// <summary>
   /// EntryCount matches the array size allocated below and the cap of 3 in the loops, but the
   /// loops use the literal, so changing one means changing the others.
   /// </summary>
   public const uint EntryCount = 3;
   private TaggedPayload2 header_;
   private byte mode_;
   private EnumCodec.SetLampStateOptions lampState_;
   private UInt32 duration_;
   private UInt16 level_;
   private UInt32 sequence_;
   private byte channel_;
   private byte itemCount_;
   /// <summary>
   /// Only the first min(ItemCount, 3) entries take part in encoding, and the rest stay as
   /// allocated.
   /// </summary>
   private FaderCommandPayload[] items_;
   public TaggedPayload2 Header { get { return this.header_; } set { this.header_ = value; } }
   public byte Mode { get { return this.mode_; } set { this.mode_ = value; } }
   public EnumCodec.SetLampStateOptions LampState { get { return this.lampState_; } set { this.lampState_ = value; } }
   public UInt32 Duration { get { return this.duration_; } set { this.duration_ = value; } }
   public UInt16 Level { get { return this.level_; } set { this.level_ = value; } }
   public UInt32 Sequence { get { return this.sequence_; } set { this.sequence_ = value; } }
   public byte Channel { get { return this.channel_; } set { this.channel_ = value; } }
   public byte ItemCount { get { return this.itemCount_; } set { this.itemCount_ = value; } }
   public FaderCommandPayload[] Items { get { return this.items_; } set { this.items_ = value; } }
   public LampStateRecord()
   {
      header_ = new TaggedPayload2();
      items_ = new FaderCommandPayload[3];
      // Each slot gets its own object because deserialize calls into Items[i] and never creates
      // entries.
      for (int i = 0; i < this.Items.Length; ++i) { items_[i] = new FaderCommandPayload(); }
   }
   /// <summary>
   /// The nine arguments are stored as given. header must be non-null, and items must hold at least
   /// min(itemCount, 3) non-null entries, before any codec method runs.
   /// </summary>
   public LampStateRecord(TaggedPayload2 header, byte mode, EnumCodec.SetLampStateOptions lampState, UInt32 duration, UInt16 level, UInt32 sequence, byte channel, byte itemCount, FaderCommandPayload[] items)
   {
      this.header_ = header;
      this.mode_ = mode;
      this.lampState_ = lampState;
      this.duration_ = duration;
      this.level_ = level;
      this.sequence_ = sequence;
      this.channel_ = channel;
      this.itemCount_ = itemCount;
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
      // The header goes first, through its own SerializeTo, which returns the offset where Mode
      // begins.
      _cgen_offset = Header.SerializeTo(_cgen_dest, _cgen_offset);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)Mode);
      _cgen_offset = EnumCodec.WriteLampStateOptions(_cgen_dest, _cgen_offset, LampState);
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (System.UInt32)Duration);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (System.UInt16)Level);
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, (System.UInt32)Sequence);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)Channel);
      // The count byte precedes the entries so a reader knows how many follow.
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (System.Byte)ItemCount);
      // With ItemCount 2, entries 0 and 1 are written and slot 2 is skipped; with ItemCount 0,
      // nothing follows the count byte.
      for (int i = 0; i < this.ItemCount && i < 3; ++i) { _cgen_offset = Items[i].serialize(_cgen_dest, _cgen_offset); }
      return _cgen_offset;
   }
   public static LampStateRecord FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static LampStateRecord FromBytes(byte[] src, int src_offset)
   {
      var item = new LampStateRecord();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      // Fields must be read in exactly the order serialize wrote them, and the header decodes into
      // the instance already held in header_.
      _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode_);
      _cgen_offset = EnumCodec.ReadLampStateOptions(_cgen_src, _cgen_offset, out lampState_);
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out duration_);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out level_);
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out sequence_);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel_);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out itemCount_);
      // ItemCount was read just above, so the bound comes from the buffer, and values above 3
      // still stop after three entries.
      for (int i = 0; i < this.ItemCount && i < 3; ++i) { _cgen_offset = Items[i].deserialize(_cgen_src, _cgen_offset); }
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += Header.GetSerializedSize();
      // The fixed scalar fields add 1+4+2+4+1+1 = 13 bytes. With ItemCount 2, the total is the
      // header size, plus the LampState encoding size, plus 13, plus two entry sizes.
      serialLength += 1;
      serialLength += EnumCodec.GetLampStateOptionsLength(LampState);
      serialLength += 4;
      serialLength += 2;
      serialLength += 4;
      serialLength += 1;
      serialLength += 1;
      for (int i = 0; i < this.ItemCount && i < 3; ++i) { serialLength += Items[i].serialLength(); }
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(21903);
      result += Header.ToString();
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22036);
      result += StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22525);
      result += LampState;
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22486);
      result += StringLookup.GetString(23326) + Duration.ToString(StringLookup.GetString(23549));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22490);
      result += StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23325));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22476);
      result += StringLookup.GetString(23326) + Sequence.ToString(StringLookup.GetString(23549));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22461);
      result += StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22443);
      result += StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22514);
      string sep = StringLookup.GetString(23497);
      // Like the codec loops, this loop is capped at 3, so ItemCount above the array length
      // lists only the three stored entries.
      for (int i = 0; i < this.ItemCount && i < 3; i++)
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
