/*
 * Defines records that turn their fields into bytes and back, and that also give a byte length and
 * a text form. ToByteArray sizes a buffer with serialLength and fills it from offset 0 with
 * serialize. FromBytes builds a default instance and fills it with deserialize. serialize and
 * deserialize both take a start offset and return the offset just past what they handled, so
 * nested records chain through one shared buffer. Outer records call inner ones in field order:
 * SetupDmxCommand carries a ChannelMap or an IntegerPayload chosen by its opcode, and
 * LampStateBatch holds LampStateRecord2 items that each wrap a LampStateRequest. Scalars go
 * through BigEndianCodec, enums through EnumCodec, and text pieces come from StringLookup.
 */
using System;
using System.Text;

  /// <summary>
  /// A header, a count byte, then as many TwoByteRecord entries as EntryCount says, up to 12. Only
  /// those live entries reach the byte form, so its length changes with EntryCount.
  /// </summary>
  public class ChannelMap: IRecordSerializer {
    /// <summary>
    /// The loops below cap at the literal 12, not at this constant. Changing the slot count means
    /// changing serialize, deserialize, serialLength and ToString along with it.
    /// </summary>
    public const uint MaxEntries = 12;
    private FixtureProfile2 _Header;
    /// <summary>
    /// Held as a byte, so it can be set up to 255. Every loop stops at 12, so slots past that are
    /// never written, read, sized or printed.
    /// </summary>
    private Byte _EntryCount;
    private TwoByteRecord[] _Entries;
    public FixtureProfile2 Header { get { return _Header; } set { _Header = value; } }
    public Byte EntryCount { get { return _EntryCount; } set { _EntryCount = value; } }
    public TwoByteRecord[] Entries { get { return _Entries; } set { _Entries = value; } }
    /// <summary>
    /// Fills every slot with a fresh record. deserialize reads into the existing Header and Entries
    /// in place, so FromBytes depends on these objects being present.
    /// </summary>
    public ChannelMap() {
      _Header = new FixtureProfile2();
      _Entries = new TwoByteRecord[MaxEntries];
      for (int i=0; i<Entries.Length; i++)
        Entries[i] = new TwoByteRecord();
    }
    /// <summary>
    /// Stores the given array as it is. Every loop indexes Entries from 0 up to the smaller of
    /// EntryCount and 12, so the array must hold at least that many non-null items.
    /// </summary>
    public ChannelMap(FixtureProfile2 _Header, Byte _EntryCount, TwoByteRecord[] _Entries) {
      this._Header = _Header;
      this._EntryCount = _EntryCount;
      this._Entries = _Entries;
    }
    /// <summary>
    /// The buffer is sized exactly by serialLength. This works because serialLength adds up the
    /// same parts, in the same order and under the same cap, that serialize writes.
    /// </summary>
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      // The order here is header, count byte, then entries. deserialize must follow the same
      // order, because each step starts at the offset the previous one returned.
      _cgen_offset = Header.WriteTo(_cgen_dest, _cgen_offset);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, EntryCount);
      // Stops at whichever limit comes first. With EntryCount 3, entries 0 to 2 are written. With
      // EntryCount 20, only entries 0 to 11 are written, while the count byte above still holds
      // 20.
      for (int i=0; i<EntryCount && i<12; i++)
        _cgen_offset = Entries[i].WriteTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
    }
    public static ChannelMap FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    /// <summary>
    /// Starts from the default constructor so Header and all twelve slots exist before reading. The
    /// end offset from deserialize is dropped, so a caller that needs to keep reading after this
    /// record should call deserialize itself.
    /// </summary>
    public static ChannelMap FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      ChannelMap _cgen_tmp_obj = new ChannelMap();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
      // The count is read into the field before the loop because it decides how many entries
      // follow. Any later bytes are then found at the offset this loop leaves behind.
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _EntryCount);
      for (int i=0; i<EntryCount && i<12; i++)
        _cgen_offset = Entries[i].ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
    }
    /// <summary>
    /// For example, with a header of H bytes and EntryCount 2, the length is H + 1 + size of entry
    /// 0 + size of entry 1. Entries past the count add nothing.
    /// </summary>
    public int serialLength()  {
      int _cgen_len = 0;
      _cgen_len += Header.GetSize();
      _cgen_len += 1;
      for (int i=0; i<EntryCount && i<12; i++)
        _cgen_len += Entries[i].GetSize();
      return _cgen_len;
      }
      /// <summary>
      /// Joins lookup pieces around the header, the count (formatted with a lookup format string)
      /// and the live entries.
      /// </summary>
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21172);
        _cgen_str += Header.ToString();
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21158);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + EntryCount.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21761);
        String _cgen_foreach_1_sep = StringLookup.GetString(23497);
        // Like the wire loops, this walks EntryCount entries with a cap of 12.
        for (int i = 0; i < EntryCount && i < 12; i++) {
          _cgen_str += _cgen_foreach_1_sep;
          _cgen_str += Entries[i].ToString();
          // After the first entry, the separator switches to the piece used between fields. So the
          // opening piece from 23497 is added only once, before entry 0, and a list with no
          // entries has neither.
          _cgen_foreach_1_sep = StringLookup.GetString(23589);
        }
          _cgen_str += StringLookup.GetString(23479);
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// Holds Value, but its byte form is empty: serialize and deserialize return the offset unchanged
  /// and serialLength is 0. Value therefore never travels inside a SetupDmxCommand.
  /// </summary>
  public class IntegerPayload: IRecordSerializer {
    private int _Value;
    public int Value { get { return _Value; } set { _Value = value; } }
    public IntegerPayload() {
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    /// <summary>
    /// Writes nothing. A caller's next field starts at the same offset this received.
    /// </summary>
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      return _cgen_offset;
    }
    public static IntegerPayload FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static IntegerPayload FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      IntegerPayload _cgen_tmp_obj = new IntegerPayload();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      return _cgen_len;
      }
      /// <summary>
      /// Prints only the opening and closing pieces. Value does not appear.
      /// </summary>
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// Writes an opcode followed by one payload that the opcode selects. Only that payload is
  /// written, read or counted, and the other field is left untouched.
  /// </summary>
  public class SetupDmxCommand: IRecordSerializer {
    private EnumCodec.TSetupDMXForLampOpcode _Opcode;
    private ChannelMap _AddPayload;
    private IntegerPayload _RemovePayload;
    public EnumCodec.TSetupDMXForLampOpcode Opcode { get { return _Opcode; } set { _Opcode = value; } }
    public ChannelMap AddPayload { get { return _AddPayload; } set { _AddPayload = value; } }
    public IntegerPayload RemovePayload { get { return _RemovePayload; } set { _RemovePayload = value; } }
    /// <summary>
    /// Creates both payloads so deserialize can fill whichever one the opcode it reads selects.
    /// </summary>
    public SetupDmxCommand() {
      _AddPayload = new ChannelMap();
      _RemovePayload = new IntegerPayload();
    }
    /// <summary>
    /// Leaves RemovePayload null. The opcode given must select the add case, or the remove branch
    /// would reach the null payload.
    /// </summary>
    public SetupDmxCommand(EnumCodec.TSetupDMXForLampOpcode _Opcode, ChannelMap _AddPayload) {
      this._Opcode = _Opcode;
      this._AddPayload = _AddPayload;
    }
    /// <summary>
    /// Leaves AddPayload null. The opcode given must select the remove case for the same reason.
    /// </summary>
    public SetupDmxCommand(EnumCodec.TSetupDMXForLampOpcode _Opcode, IntegerPayload _RemovePayload) {
      this._Opcode = _Opcode;
      this._RemovePayload = _RemovePayload;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      // The opcode comes first because the reader needs it to know which payload, if any, follows.
      _cgen_offset = EnumCodec.WriteSetupDmxForLampOpcode(_cgen_dest, _cgen_offset, Opcode);
      // An opcode that is neither add nor remove matches no case, so only the opcode itself is
      // written. deserialize and serialLength skip the payload in the same way, so the three
      // methods stay in step.
      switch(Opcode) { //switch
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
          _cgen_offset = AddPayload.serialize(_cgen_dest, _cgen_offset);
          break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
          _cgen_offset = RemovePayload.serialize(_cgen_dest, _cgen_offset);
          break;
      } //switch
      return _cgen_offset;
    }
    public static SetupDmxCommand FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static SetupDmxCommand FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      SetupDmxCommand _cgen_tmp_obj = new SetupDmxCommand();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      // Reads straight into the backing field so the switch below acts on the opcode just read.
      _cgen_offset = EnumCodec.ReadSetupDmxForLampOpcode(_cgen_src, _cgen_offset, out _Opcode);
      switch(Opcode) { //switch
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
          _cgen_offset = AddPayload.deserialize(_cgen_src, _cgen_offset);
          break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
          _cgen_offset = RemovePayload.deserialize(_cgen_src, _cgen_offset);
          break;
      } //switch
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      // The opcode's byte size comes from EnumCodec, which is given the value itself.
      _cgen_len += EnumCodec.GetSetupDmxForLampOpcodeSize(Opcode);
      switch(Opcode) { //switch
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
          _cgen_len += AddPayload.serialLength();
          break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
          _cgen_len += RemovePayload.serialLength();
          break;
      } //switch
      return _cgen_len;
      }
      /// <summary>
      /// Prints the opcode and then only the payload that the opcode selects.
      /// </summary>
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(23612);
        _cgen_str += Opcode.ToString();
        _cgen_str += StringLookup.GetString(23589);
        switch(Opcode) { //switch
          case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add: 
            _cgen_str += StringLookup.GetString(21141);
            _cgen_str += AddPayload.ToString();
            break;
          case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove: 
            _cgen_str += StringLookup.GetString(21122);
            _cgen_str += RemovePayload.ToString();
            break;
        } //switch
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// A target block followed by an options enum. The block is handled through its vector methods,
  /// WriteVector, ReadVector and VectorLength, which must agree with each other for the offsets
  /// here to line up.
  /// </summary>
  public class LampStateRequest: IRecordSerializer {
    private CodecBlock _Target;
    private EnumCodec.SetLampStateOptions _Options;
    public CodecBlock Target { get { return _Target; } set { _Target = value; } }
    public EnumCodec.SetLampStateOptions Options { get { return _Options; } set { _Options = value; } }
    public LampStateRequest() {
      // Only Target needs an object. Options is a value type and starts at its default.
      _Target = new CodecBlock();
    }
    public LampStateRequest(CodecBlock _Target, EnumCodec.SetLampStateOptions _Options) {
      this._Target = _Target;
      this._Options = _Options;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = Target.WriteVector(_cgen_dest, _cgen_offset);
      // Options follows the target at whatever offset WriteVector returned, so its position
      // depends on the target's length.
      _cgen_offset = EnumCodec.WriteLampStateOptions(_cgen_dest, _cgen_offset, Options);
      return _cgen_offset;
    }
    public static LampStateRequest FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampStateRequest FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampStateRequest _cgen_tmp_obj = new LampStateRequest();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Target.ReadVector(_cgen_src, _cgen_offset);
      _cgen_offset = EnumCodec.ReadLampStateOptions(_cgen_src, _cgen_offset, out _Options);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      _cgen_len += Target.VectorLength();
      // The options length comes from EnumCodec for the actual value, matching what
      // WriteLampStateOptions writes.
      _cgen_len += EnumCodec.GetLampStateOptionsLength(Options);
      return _cgen_len;
      }
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21374);
        _cgen_str += Target.ToString();
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21354);
        _cgen_str += Options.ToString();
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// A 16-bit index, a nested LampStateRequest and a 32-bit status. The status sits after the
  /// request, so its offset depends on the request's length.
  /// </summary>
  public class LampStateRecord2: IRecordSerializer {
    private UInt16 _Index;
    private LampStateRequest _Request;
    private UInt32 _Status;
    public UInt16 Index { get { return _Index; } set { _Index = value; } }
    public LampStateRequest Request { get { return _Request; } set { _Request = value; } }
    public UInt32 Status { get { return _Status; } set { _Status = value; } }
    public LampStateRecord2() {
      // Builds the nested request so deserialize can fill it in place.
      _Request = new LampStateRequest();
    }
    /// <summary>
    /// Stores the request object as given. It must be non-null, because serialize, deserialize,
    /// serialLength and ToString all call into it.
    /// </summary>
    public LampStateRecord2(UInt16 _Index, LampStateRequest _Request, UInt32 _Status) {
      this._Index = _Index;
      this._Request = _Request;
      this._Status = _Status;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Index);
      // The request is written at the offset just past the 2-byte index, and the status then
      // follows wherever the request ends.
      _cgen_offset = Request.serialize(_cgen_dest, _cgen_offset);
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Status);
      return _cgen_offset;
    }
    public static LampStateRecord2 FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampStateRecord2 FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampStateRecord2 _cgen_tmp_obj = new LampStateRecord2();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Index);
      _cgen_offset = Request.deserialize(_cgen_src, _cgen_offset);
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _Status);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      // For example, with a request that measures 10 bytes, the total is 2 + 10 + 4 = 16. The
      // status occupies offsets 12 to 15 of the record.
      _cgen_len += 2;
      _cgen_len += Request.serialLength();
      _cgen_len += 4;
      return _cgen_len;
      }
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21315);
        // Index and Status are each formatted with a lookup format string, placed after a lookup
        // prefix.
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21298);
        _cgen_str += Request.ToString();
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21284);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Status.ToString(StringLookup.GetString(23549));
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// A count byte, up to 3 LampStateRecord2 items, then a signed adjustment byte and a 16-bit
  /// address. The last two come after a list of varying length, so their offset is known only after
  /// walking the entries.
  /// </summary>
  public class LampStateBatch: IRecordSerializer {
    /// <summary>
    /// As in ChannelMap, the loops below use the literal 3, not this constant. Resizing means
    /// updating every loop together.
    /// </summary>
    public const uint MaxEntries = 3;
    private Byte _EntryCount;
    private LampStateRecord2[] _Entries;
    private SByte _Adjustment;
    private UInt16 _Address;
    public Byte EntryCount { get { return _EntryCount; } set { _EntryCount = value; } }
    public LampStateRecord2[] Entries { get { return _Entries; } set { _Entries = value; } }
    public SByte Adjustment { get { return _Adjustment; } set { _Adjustment = value; } }
    public UInt16 Address { get { return _Address; } set { _Address = value; } }
    /// <summary>
    /// Fills all three slots with fresh records so deserialize can read into them in place.
    /// </summary>
    public LampStateBatch() {
      _Entries = new LampStateRecord2[MaxEntries];
      for (int i=0; i<Entries.Length; i++)
        Entries[i] = new LampStateRecord2();
    }
    /// <summary>
    /// Stores the array as given. It needs at least min(EntryCount, 3) non-null records.
    /// </summary>
    public LampStateBatch(Byte _EntryCount, LampStateRecord2[] _Entries, SByte _Adjustment, UInt16 _Address) {
      this._EntryCount = _EntryCount;
      this._Entries = _Entries;
      this._Adjustment = _Adjustment;
      this._Address = _Address;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, EntryCount);
      // With EntryCount 2, records 0 and 1 are written. With EntryCount 5, only records 0 to 2 are
      // written, while the count byte above still holds 5.
      for (int i=0; i<EntryCount && i<3; i++)
        _cgen_offset = Entries[i].serialize(_cgen_dest, _cgen_offset);
      // Adjustment and Address follow the last record written. A reader finds them only after
      // walking the same number of entries under the same cap.
      _cgen_offset = BigEndianCodec.WriteSByte(_cgen_dest, _cgen_offset, Adjustment);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
      return _cgen_offset;
    }
    public static LampStateBatch FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampStateBatch FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampStateBatch _cgen_tmp_obj = new LampStateBatch();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _EntryCount);
      for (int i=0; i<EntryCount && i<3; i++)
        _cgen_offset = Entries[i].deserialize(_cgen_src, _cgen_offset);
      // This reads correctly only if deserialize consumed exactly the bytes that serialize
      // produced for each record.
      _cgen_offset = BigEndianCodec.ReadSByte(_cgen_src, _cgen_offset, out _Adjustment);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Address);
      return _cgen_offset;
    }
    /// <summary>
    /// For example, with EntryCount 2 and records of 12 and 14 bytes, the total is 1 + 12 + 14 + 1
    /// + 2 = 30. Adjustment then sits at offset 27 and Address at offsets 28 to 29.
    /// </summary>
    public int serialLength()  {
      int _cgen_len = 0;
      _cgen_len += 1;
      for (int i=0; i<EntryCount && i<3; i++)
        _cgen_len += Entries[i].serialLength();
      _cgen_len += 1;
      _cgen_len += 2;
      return _cgen_len;
      }
      /// <summary>
      /// Prints the count, the capped list of records, Adjustment as a plain signed number, and
      /// Address formatted with a lookup format string.
      /// </summary>
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21289);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + EntryCount.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21252);
        // The first record gets this opening piece as its prefix, and later records get the field
        // separator instead.
        String _cgen_foreach_1_sep = StringLookup.GetString(23497);
        // This walks EntryCount entries, with a cap of 3.
        for (int i = 0; i < EntryCount && i < 3; i++) {
          _cgen_str += _cgen_foreach_1_sep;
          _cgen_str += Entries[i].ToString();
          _cgen_foreach_1_sep = StringLookup.GetString(23589);
        }
          _cgen_str += StringLookup.GetString(23479);
          _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21494);
        _cgen_str += Adjustment.ToString();
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21476);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Address.ToString(StringLookup.GetString(23325));
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// Wraps a single target block, using the same vector methods as LampStateRequest. The length is
  /// whatever VectorLength reports.
  /// </summary>
  public class LampTargetMessage: IRecordSerializer {
    private CodecBlock _Target;
    public CodecBlock Target { get { return _Target; } set { _Target = value; } }
    public LampTargetMessage() {
      _Target = new CodecBlock();
    }
    public LampTargetMessage(CodecBlock _Target) {
      this._Target = _Target;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      // The returned offset is just past the vector, so a caller can place more data after it.
      _cgen_offset = Target.WriteVector(_cgen_dest, _cgen_offset);
      return _cgen_offset;
    }
    public static LampTargetMessage FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampTargetMessage FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampTargetMessage _cgen_tmp_obj = new LampTargetMessage();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Target.ReadVector(_cgen_src, _cgen_offset);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      _cgen_len += Target.VectorLength();
      return _cgen_len;
      }
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(22051);
        _cgen_str += Target.ToString();
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// A target block followed by a 16-bit address. The address is written at the offset WriteVector
  /// returns, so its position follows the target's length.
  /// </summary>
  public class LampAddressedValue: IRecordSerializer {
    private CodecBlock _Target;
    private UInt16 _Address;
    public CodecBlock Target { get { return _Target; } set { _Target = value; } }
    public UInt16 Address { get { return _Address; } set { _Address = value; } }
    public LampAddressedValue() {
      _Target = new CodecBlock();
    }
    public LampAddressedValue(CodecBlock _Target, UInt16 _Address) {
      this._Target = _Target;
      this._Address = _Address;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = Target.WriteVector(_cgen_dest, _cgen_offset);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
      return _cgen_offset;
    }
    public static LampAddressedValue FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampAddressedValue FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampAddressedValue _cgen_tmp_obj = new LampAddressedValue();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Target.ReadVector(_cgen_src, _cgen_offset);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Address);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      _cgen_len += Target.VectorLength();
      // For example, if VectorLength is 6, the total is 8 and the address occupies offsets 6 to 7.
      _cgen_len += 2;
      return _cgen_len;
      }
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(22051);
        _cgen_str += Target.ToString();
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21462);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Address.ToString(StringLookup.GetString(23325));
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// Wraps a ControlRecord. Unlike the CodecBlock messages, it goes through WriteTo, ReadFrom and
  /// GetSize rather than the vector methods.
  /// </summary>
  public class LampSelectorMessage: IRecordSerializer {
    private ControlRecord _Target;
    public ControlRecord Target { get { return _Target; } set { _Target = value; } }
    public LampSelectorMessage() {
      // Builds the record so deserialize can read into it in place.
      _Target = new ControlRecord();
    }
    public LampSelectorMessage(ControlRecord _Target) {
      this._Target = _Target;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = Target.WriteTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
    }
    public static LampSelectorMessage FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static LampSelectorMessage FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      LampSelectorMessage _cgen_tmp_obj = new LampSelectorMessage();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Target.ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      // The length is entirely the record's own GetSize. This must match what WriteTo writes, or
      // ToByteArray's buffer would be sized wrongly.
      _cgen_len += Target.GetSize();
      return _cgen_len;
      }
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(22051);
        _cgen_str += Target.ToString();
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
  /// <summary>
  /// A fixed 4-byte layout: a channel byte, a 16-bit address and a mode byte. None of its lengths
  /// depend on the values held.
  /// </summary>
  public class ChannelSettings: IRecordSerializer {
    private Byte _Channel;
    private UInt16 _Address;
    private Byte _Mode;
    public Byte Channel { get { return _Channel; } set { _Channel = value; } }
    public UInt16 Address { get { return _Address; } set { _Address = value; } }
    public Byte Mode { get { return _Mode; } set { _Mode = value; } }
    public ChannelSettings() {
    }
    public ChannelSettings(Byte _Channel, UInt16 _Address, Byte _Mode) {
      this._Channel = _Channel;
      this._Address = _Address;
      this._Mode = _Mode;
    }
    public Byte[] ToByteArray() { byte[] _cgen_byte_buffer = new byte[serialLength()]; serialize(_cgen_byte_buffer, 0); return _cgen_byte_buffer; }
    /// <summary>
    /// Starting at offset 10, Channel goes at 10, Address at 11 to 12 and Mode at 13, and 14 is
    /// returned.
    /// </summary>
    public int serialize(Byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
      return _cgen_offset;
    }
    public static ChannelSettings FromBytes(Byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }
    public static ChannelSettings FromBytes(Byte[] _cgen_src, int _cgen_offset) {
      ChannelSettings _cgen_tmp_obj = new ChannelSettings();
      _cgen_tmp_obj.deserialize(_cgen_src, _cgen_offset);
      return _cgen_tmp_obj;
    }
    /// <summary>
    /// Reads back in the same order and widths as serialize, so a buffer it wrote is read at the
    /// same positions.
    /// </summary>
    public int deserialize(Byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Channel);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _Address);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _Mode);
      return _cgen_offset;
    }
    public int serialLength()  {
      int _cgen_len = 0;
      // The total is 1 + 2 + 1 = 4, whatever values are held.
      _cgen_len += 1;
      _cgen_len += 2;
      _cgen_len += 1;
      return _cgen_len;
      }
      /// <summary>
      /// Channel and Mode share one lookup format string and Address uses another, each placed
      /// after a lookup prefix.
      /// </summary>
      public override String ToString()  {
        String _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21445);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21431);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Address.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21433);
        _cgen_str = _cgen_str + StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
          _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
      }
    }
