using System;

public class DaylightTransition : SerializableBase {


      private CronDateTime startRule;
      private CronDateTime endRule;
      private FixedPointValue timezoneOffset;

   public CronDateTime StartRule {
      get { return startRule; }
      set { startRule = value; }
   }

   public CronDateTime EndRule {
      get { return endRule; }
      set { endRule = value; }
   }

   public FixedPointValue TimezoneOffset {
      get { return timezoneOffset; }
      set { timezoneOffset = value; }
   }

   public DaylightTransition() {
      startRule = new CronDateTime();
      endRule = new CronDateTime();
      timezoneOffset = new FixedPointValue();
   }

   /// <summary>
   /// The arguments are stored as references, not copied. A null argument is accepted here but
   /// makes serialize, deserialize, serialLength and ToString throw NullReferenceException.
   /// </summary>
   public DaylightTransition( CronDateTime start, CronDateTime end, FixedPointValue offset) {
      startRule = start;
      endRule = end;
      timezoneOffset = offset;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      // The buffer is sized by serialLength(), so serialize must write exactly that many bytes; if
      // a field is added to one method but not the other, this overruns or leaves trailing zeros.
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = startRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = endRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = timezoneOffset.WriteTo( _cgen_dest, _cgen_offset );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static DaylightTransition FromBytes( byte[] src ) {
      // The returned object is built by the parameterless constructor, so every member is fresh
      // and none is shared with the caller.
      return FromBytes( src, 0 );
   }
   public static DaylightTransition FromBytes( byte[] src, int srcOffset ) {
      DaylightTransition _cgen_dest = new DaylightTransition();
      // The end offset from deserialize is dropped here. To read several objects packed back to
      // back, call deserialize directly and chain its return value.
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = startRule.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = endRule.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = timezoneOffset.ReadFrom( _cgen_src, _cgen_offset );

      return _cgen_offset;
   }

   /// <summary>
   /// The total is the sum of the nested sizes, so it depends on what the nested types report.
   /// </summary>
   public int serialLength() {
      int serialLength = 0;

      serialLength += startRule.GetSerializedSize();
      serialLength += endRule.GetSerializedSize();
      serialLength += timezoneOffset.GetSerializedSize();



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "startRule: ";
      str += startRule.ToString();
      str += ", ";
      str += "endRule: ";
      str += endRule.ToString();
      str += ", ";
      str += "timezoneOffset: ";
      str += timezoneOffset.ToString();
      // Every ToString in this file ends with a newline, so nested values print a line break
      // before the closing brace of the outer object.
      str += "}\n";

      return str;
   }
}

public class TimezoneSchedule : SerializableBase {


      private CronDateTime startRule;
      private CronDateTime endRule;
      private short activeTimezone;
      private short inactiveTimezone;

   public CronDateTime StartRule {
      get { return startRule; }
      set { startRule = value; }
   }

   public CronDateTime EndRule {
      get { return endRule; }
      set { endRule = value; }
   }

   public short ActiveTimezone {
      get { return activeTimezone; }
      set { activeTimezone = value; }
   }

   public short InactiveTimezone {
      get { return inactiveTimezone; }
      set { inactiveTimezone = value; }
   }

   /// <summary>
   /// The two timezone fields stay at 0 unless set.
   /// </summary>
   public TimezoneSchedule() {
      startRule = new CronDateTime();
      endRule = new CronDateTime();
   }

   /// <summary>
   /// start and end are stored as references; passing null defers a NullReferenceException to the
   /// first serialize or size call.
   /// </summary>
   public TimezoneSchedule( CronDateTime start, CronDateTime end, short active, short inactive) {
      startRule = start;
      endRule = end;
      activeTimezone = active;
      inactiveTimezone = inactive;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = startRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = endRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = PrimitiveCodec.WriteInt16( _cgen_dest, _cgen_offset, activeTimezone );
      _cgen_offset = PrimitiveCodec.WriteInt16( _cgen_dest, _cgen_offset, inactiveTimezone );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static TimezoneSchedule FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static TimezoneSchedule FromBytes( byte[] src, int srcOffset ) {
      TimezoneSchedule _cgen_dest = new TimezoneSchedule();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = startRule.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = endRule.ReadFrom( _cgen_src, _cgen_offset );
      // The out parameters write straight into the fields, so a read that throws partway leaves
      // earlier fields already overwritten.
      _cgen_offset = PrimitiveCodec.ReadInt16( _cgen_src, _cgen_offset, out activeTimezone );
      _cgen_offset = PrimitiveCodec.ReadInt16( _cgen_src, _cgen_offset, out inactiveTimezone );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += startRule.GetSerializedSize();
      serialLength += endRule.GetSerializedSize();
      // Each short takes 2 bytes. For example, if each rule reports 6 bytes, the total is 6 + 6 +
      // 2 + 2 = 16.
      serialLength += 2;
      serialLength += 2;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "startRule: ";
      str += startRule.ToString();
      str += ", ";
      str += "endRule: ";
      str += endRule.ToString();
      str += ", ";
      str += "activeTimezone: ";
      str += activeTimezone.ToString();
      str += ", ";
      str += "inactiveTimezone: ";
      str += inactiveTimezone.ToString();
      str += "}\n";

      return str;
   }
}

public class ScheduledEvent : SerializableBase {


      private System.UInt16 entry;
      private CronGroupEntry eventRule;
      private CalendarDate startDate;
      private CalendarDate endDate;

   public System.UInt16 Entry {
      get { return entry; }
      set { entry = value; }
   }

   public CronGroupEntry EventRule {
      get { return eventRule; }
      set { eventRule = value; }
   }

   public CalendarDate StartDate {
      get { return startDate; }
      set { startDate = value; }
   }

   public CalendarDate EndDate {
      get { return endDate; }
      set { endDate = value; }
   }

   /// <summary>
   /// entry starts at 0; the three nested members are new instances.
   /// </summary>
   public ScheduledEvent() {
      eventRule = new CronGroupEntry();
      startDate = new CalendarDate();
      endDate = new CalendarDate();
   }

   public ScheduledEvent( System.UInt16 entryValue, CronGroupEntry rule, CalendarDate start, CalendarDate end) {
      entry = entryValue;
      eventRule = rule;
      startDate = start;
      endDate = end;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteUInt16( _cgen_dest, _cgen_offset, entry );
      _cgen_offset = eventRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = startDate.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = endDate.WriteTo( _cgen_dest, _cgen_offset );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static ScheduledEvent FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static ScheduledEvent FromBytes( byte[] src, int srcOffset ) {
      ScheduledEvent _cgen_dest = new ScheduledEvent();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadUInt16( _cgen_src, _cgen_offset, out entry );
      _cgen_offset = eventRule.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = startDate.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = endDate.ReadFrom( _cgen_src, _cgen_offset );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      // 2 bytes for the UInt16 entry, written before the nested members.
      serialLength += 2;
      serialLength += eventRule.GetSerializedSize();
      serialLength += startDate.GetSerializedSize();
      serialLength += endDate.GetSerializedSize();



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "entry: ";
      // "x4" pads to four lowercase hex digits, so entry 10 prints as 0x000a.
      str += "0x" + entry.ToString("x4");
      str += ", ";
      str += "eventRule: ";
      str += eventRule.ToString();
      str += ", ";
      str += "startDate: ";
      str += startDate.ToString();
      str += ", ";
      str += "endDate: ";
      str += endDate.ToString();
      str += "}\n";

      return str;
   }
}

/// <summary>
/// Holds only a 16-bit entry; its serialized form is always exactly 2 bytes.
/// </summary>
public class EntryRef : SerializableBase {


      private System.UInt16 entry;

   public System.UInt16 Entry {
      get { return entry; }
      set { entry = value; }
   }

   public EntryRef() {
   }

   public EntryRef( System.UInt16 entryValue) {
      entry = entryValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteUInt16( _cgen_dest, _cgen_offset, entry );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static EntryRef FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static EntryRef FromBytes( byte[] src, int srcOffset ) {
      EntryRef _cgen_dest = new EntryRef();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadUInt16( _cgen_src, _cgen_offset, out entry );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 2;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "entry: ";
      str += "0x" + entry.ToString("x4");
      str += "}\n";

      return str;
   }
}

/** Flags containing true or false for each of the 16 groups that this board belongs to */
public class GroupMask : SerializableBase {

   /// <summary>
   /// The loops below use the literal 16 rather than this constant. If the group count changes,
   /// both must be updated together.
   /// </summary>
   public const System.UInt32 ActiveGroupsLength = 16;
      private System.Byte [] activeGroups;

   public System.Byte [] ActiveGroups {
      get { return activeGroups; }
      set { activeGroups = value; }
   }

   public GroupMask() {
      // A fresh array of 16 zero bytes, so a default mask has every group set to 0.
      activeGroups = new System.Byte[16];
   }

   /// <summary>
   /// The array is stored by reference and its length is not checked. Fewer than 16 elements makes
   /// serialize, deserialize and ToString throw IndexOutOfRangeException; elements past index 15
   /// are neither written nor printed.
   /// </summary>
   public GroupMask( System.Byte [] groups) {
      activeGroups = groups;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

	  // Writes exactly 16 bytes, one per group in index order.
	  for ( int _cgen_i = 0; _cgen_i < 16; _cgen_i++ ) {
         _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, activeGroups[_cgen_i] );
	  }

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static GroupMask FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static GroupMask FromBytes( byte[] src, int srcOffset ) {
      GroupMask _cgen_dest = new GroupMask();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

	  // Reads into the existing array element by element. An array supplied through the
	  // constructor or the setter is overwritten in place, and any other holder of it sees the new
	  // bytes.
	  for ( int _cgen_i = 0; _cgen_i < 16; _cgen_i++ ) {
         _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out activeGroups[_cgen_i] );
	  }

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      // Always 16. The cast is needed because the constant is unsigned and the sum is int.
      serialLength += (int)GroupMask.ActiveGroupsLength;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "activeGroups: ";
      string _cgen_sep = "[";
      for ( int _cgen_i = 0; _cgen_i < 16; _cgen_i++ ) {
         str += _cgen_sep;
         // Each group prints as two hex digits, so 1 prints as 0x01.
         str += "0x" + activeGroups[_cgen_i].ToString("x2");
         _cgen_sep = ", ";
      }
      str += "]";
      str += "}\n";

      return str;
   }
}

/// <summary>
/// A one-byte entry followed by a date; the entry is limited to 0-255, unlike the 16-bit entries of
/// ScheduledEvent and EntryRef.
/// </summary>
public class BlackoutEntry : SerializableBase {


      private byte entry;
      private CronDate blackoutDate;

   public byte Entry {
      get { return entry; }
      set { entry = value; }
   }

   public CronDate BlackoutDate {
      get { return blackoutDate; }
      set { blackoutDate = value; }
   }

   public BlackoutEntry() {
      blackoutDate = new CronDate();
   }

   public BlackoutEntry( byte entryValue, CronDate date) {
      entry = entryValue;
      blackoutDate = date;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, entry );
      _cgen_offset = blackoutDate.WriteTo( _cgen_dest, _cgen_offset );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static BlackoutEntry FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static BlackoutEntry FromBytes( byte[] src, int srcOffset ) {
      BlackoutEntry _cgen_dest = new BlackoutEntry();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out entry );
      _cgen_offset = blackoutDate.ReadFrom( _cgen_src, _cgen_offset );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      // 1 byte for entry, then the date's own size.
      serialLength += 1;
      serialLength += blackoutDate.GetSerializedSize();



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "entry: ";
      str += "0x" + entry.ToString("x2");
      str += ", ";
      str += "blackoutDate: ";
      str += blackoutDate.ToString();
      str += "}\n";

      return str;
   }
}

/// <summary>
/// A single byte entry; its serialized form is always 1 byte.
/// </summary>
public class ByteEntry : SerializableBase {


      private byte entry;

   public byte Entry {
      get { return entry; }
      set { entry = value; }
   }

   public ByteEntry() {
   }

   public ByteEntry( byte entryValue) {
      entry = entryValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, entry );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static ByteEntry FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static ByteEntry FromBytes( byte[] src, int srcOffset ) {
      ByteEntry _cgen_dest = new ByteEntry();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out entry );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 1;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "entry: ";
      str += "0x" + entry.ToString("x2");
      str += "}\n";

      return str;
   }
}

/// <summary>
/// A 16-bit index; its serialized form is always 2 bytes. ByteIndexEntry is the one-byte form.
/// </summary>
public class IndexEntry : SerializableBase {


      private System.UInt16 index;

   public System.UInt16 Index {
      get { return index; }
      set { index = value; }
   }

   public IndexEntry() {
   }

   public IndexEntry( System.UInt16 indexValue) {
      index = indexValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteUInt16( _cgen_dest, _cgen_offset, index );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static IndexEntry FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static IndexEntry FromBytes( byte[] src, int srcOffset ) {
      IndexEntry _cgen_dest = new IndexEntry();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadUInt16( _cgen_src, _cgen_offset, out index );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 2;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "index: ";
      str += "0x" + index.ToString("x4");
      str += "}\n";

      return str;
   }
}

/// <summary>
/// A single byte index; its serialized form is always 1 byte.
/// </summary>
public class ByteIndexEntry : SerializableBase {


      private byte index;

   public byte Index {
      get { return index; }
      set { index = value; }
   }

   public ByteIndexEntry() {
   }

   public ByteIndexEntry( byte indexValue) {
      index = indexValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, index );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static ByteIndexEntry FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static ByteIndexEntry FromBytes( byte[] src, int srcOffset ) {
      ByteIndexEntry _cgen_dest = new ByteIndexEntry();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out index );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 1;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "index: ";
      str += "0x" + index.ToString("x2");
      str += "}\n";

      return str;
   }
}

/// <summary>
/// Layout: active (1 byte), rule, start and end dates, then opcode and contentID (2 bytes each).
/// Its size is 5 bytes plus the three nested sizes.
/// </summary>
public class ContentEvent : SerializableBase {


      private byte active;
      private CronGroupEntry eventRule;
      private CalendarDate startDate;
      private CalendarDate endDate;
      /// <summary>
      /// The field is named contentID while the property and constructor parameter use ContentId;
      /// ToString prints the field name.
      /// </summary>
      private System.UInt16 opcode;
      private System.UInt16 contentID;

   public byte Active {
      get { return active; }
      set { active = value; }
   }

   public CronGroupEntry EventRule {
      get { return eventRule; }
      set { eventRule = value; }
   }

   public CalendarDate StartDate {
      get { return startDate; }
      set { startDate = value; }
   }

   public CalendarDate EndDate {
      get { return endDate; }
      set { endDate = value; }
   }

   public System.UInt16 Opcode {
      get { return opcode; }
      set { opcode = value; }
   }

   public System.UInt16 ContentId {
      get { return contentID; }
      set { contentID = value; }
   }

   public ContentEvent() {
      eventRule = new CronGroupEntry();
      startDate = new CalendarDate();
      endDate = new CalendarDate();
   }

   /// <summary>
   /// The rule and dates are stored as references. A null one is accepted here and fails only when
   /// the object is serialized, sized or printed.
   /// </summary>
   public ContentEvent( byte activeValue, CronGroupEntry rule, CalendarDate start, CalendarDate end, System.UInt16 opcodeValue, System.UInt16 contentIdValue) {
      active = activeValue;
      eventRule = rule;
      startDate = start;
      endDate = end;
      opcode = opcodeValue;
      contentID = contentIdValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, active );
      _cgen_offset = eventRule.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = startDate.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = endDate.WriteTo( _cgen_dest, _cgen_offset );
      _cgen_offset = PrimitiveCodec.WriteUInt16( _cgen_dest, _cgen_offset, opcode );
      _cgen_offset = PrimitiveCodec.WriteUInt16( _cgen_dest, _cgen_offset, contentID );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static ContentEvent FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static ContentEvent FromBytes( byte[] src, int srcOffset ) {
      ContentEvent _cgen_dest = new ContentEvent();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out active );
      _cgen_offset = eventRule.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = startDate.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = endDate.ReadFrom( _cgen_src, _cgen_offset );
      _cgen_offset = PrimitiveCodec.ReadUInt16( _cgen_src, _cgen_offset, out opcode );
      _cgen_offset = PrimitiveCodec.ReadUInt16( _cgen_src, _cgen_offset, out contentID );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      // 1 for active plus 2 + 2 at the end; with nested sizes r, s and e the total is 5 + r + s +
      // e.
      serialLength += 1;
      serialLength += eventRule.GetSerializedSize();
      serialLength += startDate.GetSerializedSize();
      serialLength += endDate.GetSerializedSize();
      serialLength += 2;
      serialLength += 2;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "active: ";
      str += "0x" + active.ToString("x2");
      str += ", ";
      str += "eventRule: ";
      str += eventRule.ToString();
      str += ", ";
      str += "startDate: ";
      str += startDate.ToString();
      str += ", ";
      str += "endDate: ";
      str += endDate.ToString();
      str += ", ";
      str += "opcode: ";
      str += "0x" + opcode.ToString("x4");
      str += ", ";
      str += "contentID: ";
      str += "0x" + contentID.ToString("x4");
      str += "}\n";

      return str;
   }
}

/// <summary>
/// Same layout as BlackoutEntry: a one-byte flag followed by a date.
/// </summary>
public class ActiveBlackout : SerializableBase {


      private byte active;
      private CronDate blackoutDate;

   public byte Active {
      get { return active; }
      set { active = value; }
   }

   public CronDate BlackoutDate {
      get { return blackoutDate; }
      set { blackoutDate = value; }
   }

   public ActiveBlackout() {
      blackoutDate = new CronDate();
   }

   public ActiveBlackout( byte activeValue, CronDate date) {
      active = activeValue;
      blackoutDate = date;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, active );
      _cgen_offset = blackoutDate.WriteTo( _cgen_dest, _cgen_offset );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static ActiveBlackout FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static ActiveBlackout FromBytes( byte[] src, int srcOffset ) {
      ActiveBlackout _cgen_dest = new ActiveBlackout();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out active );
      _cgen_offset = blackoutDate.ReadFrom( _cgen_src, _cgen_offset );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 1;
      serialLength += blackoutDate.GetSerializedSize();



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "active: ";
      str += "0x" + active.ToString("x2");
      str += ", ";
      str += "blackoutDate: ";
      str += blackoutDate.ToString();
      str += "}\n";

      return str;
   }
}

/// <summary>
/// Two single-byte flags, enable then disableOnPowerCycle; the serialized form is always 2 bytes.
/// </summary>
public class PowerCycleSetting : SerializableBase {


      private byte enable;
      private byte disableOnPowerCycle;

   public byte Enable {
      get { return enable; }
      set { enable = value; }
   }

   public byte DisableOnPowerCycle {
      get { return disableOnPowerCycle; }
      set { disableOnPowerCycle = value; }
   }

   /// <summary>
   /// Both flags start at 0.
   /// </summary>
   public PowerCycleSetting() {
   }

   public PowerCycleSetting( byte enableValue, byte disableValue) {
      enable = enableValue;
      disableOnPowerCycle = disableValue;
   }

   /** Return a byte array serialization of this object */
   public byte[] ToBytes() {
      byte[] dest = new byte[serialLength()];
      serialize( dest, 0 );
      return dest;
   }   

   /** Serialize object into buffer at offset. Return the suffix of buffer beyond this object. */
   public int serialize( byte[] _cgen_dest, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, enable );
      _cgen_offset = PrimitiveCodec.WriteByte( _cgen_dest, _cgen_offset, disableOnPowerCycle );

      return _cgen_offset;
   }

   /* Static helpers for deserializing. Implicitly instantiates a wrapper of the underlying type. */
   public static PowerCycleSetting FromBytes( byte[] src ) {
      return FromBytes( src, 0 );
   }
   public static PowerCycleSetting FromBytes( byte[] src, int srcOffset ) {
      PowerCycleSetting _cgen_dest = new PowerCycleSetting();
      _cgen_dest.deserialize( src, srcOffset );
      return _cgen_dest;
   }

   /** Deserialize object from src at offset. Return the suffix of src beyond this object. */
   public int deserialize( byte[] _cgen_src, int _cgen_offset ) {

      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out enable );
      _cgen_offset = PrimitiveCodec.ReadByte( _cgen_src, _cgen_offset, out disableOnPowerCycle );

      return _cgen_offset;
   }

   public int serialLength() {
      int serialLength = 0;

      serialLength += 1;
      serialLength += 1;



      return serialLength;
   }

   /** Print self as string */
   public override string ToString() {

      string str = "{";

      str += "enable: ";
      str += "0x" + enable.ToString("x2");
      str += ", ";
      str += "disableOnPowerCycle: ";
      str += "0x" + disableOnPowerCycle.ToString("x2");
      str += "}\n";

      return str;
   }
}
