/// <summary>
/// Defines binary records that convert to and from byte arrays and build display strings. Each
/// class follows one pattern: serialLength sums the field sizes, ToBytes allocates exactly that
/// many bytes and calls serialize from offset 0, and serialize and deserialize walk the fields in
/// one fixed order, with each codec call returning the offset just past the field it handled.
/// FromBytes builds an instance with the parameterless constructor, so nested records exist before
/// deserialize fills them. DiagnosticTestResult writes a test-name tag and then only the one value
/// that tag selects, which may be a nested LinkRecord or DualLinkRecord.
/// </summary>
public class PacketHeader : IRecordSerializer {
  private byte mode;
  private ushort address;
  private byte level;
  private byte index;
  public byte Mode { get { return mode; } set { mode = value; } }
  public ushort Address { get { return address; } set { address = value; } }
  public byte Level { get { return level; } set { level = value; } }
  public byte Index { get { return index; } set { index = value; } }
  public PacketHeader() {
  }
  public PacketHeader(byte mode, ushort address, byte level, byte index) {
    this.mode = mode;
    this.address = address;
    this.level = level;
    this.index = index;
  }
  /// <summary>
  /// Sizing by serialLength first means serialize fills the array exactly; for this header that is
  /// 5 bytes, and serialize returns 5.
  /// </summary>
  public byte[] ToBytes() {
    byte[] buffer = new byte[serialLength()];
    serialize(buffer, 0);
    return buffer;
  }
  /// <summary>
  /// Field order here is the wire layout: Mode at offset 0, Address at 1-2, Level at 3 and Index at
  /// 4. deserialize must read in the same order. Returns the start offset plus 5.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Level);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Index);
    return _cgen_offset;
  }
  public static PacketHeader FromBytes(byte[] data) {
    return FromBytes(data, 0);
  }
  /// <summary>
  /// Returns only the record and drops the end offset from deserialize. A caller parsing several
  /// records back to back must advance by serialLength or call deserialize itself.
  /// </summary>
  public static PacketHeader FromBytes(byte[] data, int offset) {
    PacketHeader header = new PacketHeader();
    header.deserialize(data, offset);
    return header;
  }
  /// <summary>
  /// Reads straight into the backing fields through out parameters, so no property setters run.
  /// Lengths are not checked here; any bounds handling happens inside the codec calls.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out address);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out level);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out index);
    return _cgen_offset;
  }
  /// <summary>
  /// Counts one byte each for Mode, Level and Index and two for Address: 1 + 2 + 1 + 1 = 5. This
  /// must change whenever serialize gains or loses a field, or ToBytes will size its buffer
  /// wrongly.
  /// </summary>
  public int serialLength() {
    int length = 0;
    length++;
    length += 2;
    length++;
    length++;
    return length;
  }
  /// <summary>
  /// Builds a labelled text form from looked-up string pieces. Each byte value is formatted with
  /// one looked-up format string, and the 16-bit Address with another.
  /// </summary>
  public override string ToString() {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(16656);
    text = text + StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16719);
    text = text + StringLookup.GetString(23326) + Address.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16644);
    text = text + StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16886);
    text = text + StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(24020);
    return text;
  }
}
/// <summary>
/// Record of one tag byte followed by an InterfacePayload, whose length is whatever that payload
/// reports.
/// </summary>
public class LinkRecord : IRecordSerializer {
  private byte kind;
  /// <summary>
  /// Must be non-null before serialize, deserialize or serialLength, which all call into it. The
  /// parameterless constructor creates one; the other constructor stores the given reference as is.
  /// </summary>
  private InterfacePayload body;
  public byte Kind { get { return kind; } set { kind = value; } }
  public InterfacePayload Body { get { return body; } set { body = value; } }
  public LinkRecord() {
    body = new InterfacePayload();
  }
  public LinkRecord(byte kind, InterfacePayload body) {
    this.kind = kind;
    this.body = body;
  }
  public byte[] ToBytes() {
    byte[] buffer = new byte[serialLength()];
    serialize(buffer, 0);
    return buffer;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Kind);
    // The payload writes itself and returns its end offset, so anything that follows continues
    // right after it.
    _cgen_offset = Body.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static LinkRecord FromBytes(byte[] data) {
    return FromBytes(data, 0);
  }
  public static LinkRecord FromBytes(byte[] data, int offset) {
    LinkRecord record = new LinkRecord();
    record.deserialize(data, offset);
    return record;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out kind);
    // Fills the existing Body in place rather than creating a new one, so Body must already be
    // set. FromBytes ensures this through the parameterless constructor.
    _cgen_offset = Body.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// One byte for Kind plus the payload's own length; for example, a payload reporting 6 gives 7.
  /// </summary>
  public int serialLength() {
    int length = 0;
    length++;
    length += Body.GetSerializedLength();
    return length;
  }
  /// <summary>
  /// Appends the payload's own ToString output after the Kind label.
  /// </summary>
  public override string ToString() {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(16891);
    text = text + StringLookup.GetString(23326) + Kind.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16874);
    text += Body.ToString();
    text += StringLookup.GetString(24020);
    return text;
  }
}
/// <summary>
/// Three single-byte values and a 16-bit Count, followed by two InterfacePayload records back to
/// back.
/// </summary>
public class DualLinkRecord : IRecordSerializer {
  private byte major;
  private byte minor;
  private byte revision;
  private ushort count;
  private InterfacePayload primary;
  private InterfacePayload secondary;
  public byte Major { get { return major; } set { major = value; } }
  public byte Minor { get { return minor; } set { minor = value; } }
  public byte Revision { get { return revision; } set { revision = value; } }
  public ushort Count { get { return count; } set { count = value; } }
  public InterfacePayload Primary { get { return primary; } set { primary = value; } }
  public InterfacePayload Secondary { get { return secondary; } set { secondary = value; } }
  public DualLinkRecord() {
    primary = new InterfacePayload();
    secondary = new InterfacePayload();
  }
  /// <summary>
  /// The two payloads are stored by reference, so later changes to those objects show up in this
  /// record's bytes and text.
  /// </summary>
  public DualLinkRecord(byte major, byte minor, byte revision, ushort count, InterfacePayload primary, InterfacePayload secondary) {
    this.major = major;
    this.minor = minor;
    this.revision = revision;
    this.count = count;
    this.primary = primary;
    this.secondary = secondary;
  }
  public byte[] ToBytes() {
    byte[] buffer = new byte[serialLength()];
    serialize(buffer, 0);
    return buffer;
  }
  /// <summary>
  /// Layout: Major, Minor and Revision at offsets 0-2, Count at 3-4, then Primary from offset 5 and
  /// Secondary immediately after it. Where Secondary starts therefore depends on Primary's length.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Major);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Minor);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Revision);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
    _cgen_offset = Primary.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = Secondary.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static DualLinkRecord FromBytes(byte[] data) {
    return FromBytes(data, 0);
  }
  public static DualLinkRecord FromBytes(byte[] data, int offset) {
    DualLinkRecord record = new DualLinkRecord();
    record.deserialize(data, offset);
    return record;
  }
  /// <summary>
  /// Order must mirror serialize exactly. Secondary starts wherever Primary's ReadFrom stopped, so
  /// reading the two in the other order would misparse both.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out major);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out minor);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out revision);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
    _cgen_offset = Primary.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = Secondary.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// The fixed part is 1 + 1 + 1 + 2 = 5 bytes; for example, payloads of 4 and 6 bytes give 15.
  /// </summary>
  public int serialLength() {
    int length = 0;
    length++;
    length++;
    length++;
    length += 2;
    length += Primary.GetSerializedLength();
    length += Secondary.GetSerializedLength();
    return length;
  }
  /// <summary>
  /// Shows the four scalar fields with looked-up labels and formats, then each payload's own text
  /// in wire order.
  /// </summary>
  public override string ToString() {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(16862);
    text = text + StringLookup.GetString(23326) + Major.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16837);
    text = text + StringLookup.GetString(23326) + Minor.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16891);
    text = text + StringLookup.GetString(23326) + Revision.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16841);
    text = text + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16874);
    text += Primary.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16824);
    text += Secondary.ToString();
    text += StringLookup.GetString(24020);
    return text;
  }
}
/// <summary>
/// Tagged union in which TestName picks the single field carried on the wire. The other fields stay
/// in memory but are neither written nor read.
/// </summary>
public class DiagnosticTestResult : IRecordSerializer {
  private EnumCodec.DiagnosticTestName testName;
  private byte neighborTableUtilization;
  private byte numberOfHopsFromSource;
  private byte nHopTest;
  private byte nHopTestStep2;
  private byte lqi;
  private byte lqiStep2;
  private sbyte rssi;
  private byte rssiStep2;
  private LinkRecord twoHopStats;
  private DualLinkRecord twoHopStatsStep2;
  public EnumCodec.DiagnosticTestName TestName { get { return testName; } set { testName = value; } }
  public byte NeighborTableUtilization { get { return neighborTableUtilization; } set { neighborTableUtilization = value; } }
  public byte NumberOfHopsFromSource { get { return numberOfHopsFromSource; } set { numberOfHopsFromSource = value; } }
  public byte NHopTest { get { return nHopTest; } set { nHopTest = value; } }
  public byte NHopTestStep2 { get { return nHopTestStep2; } set { nHopTestStep2 = value; } }
  public byte LQI { get { return lqi; } set { lqi = value; } }
  public byte LQIStep2 { get { return lqiStep2; } set { lqiStep2 = value; } }
  public sbyte RSSI { get { return rssi; } set { rssi = value; } }
  public byte RSSIStep2 { get { return rssiStep2; } set { rssiStep2 = value; } }
  public LinkRecord TwoHopStats { get { return twoHopStats; } set { twoHopStats = value; } }
  public DualLinkRecord TwoHopStatsStep2 { get { return twoHopStatsStep2; } set { twoHopStatsStep2 = value; } }
  /// <summary>
  /// Only this constructor creates both nested records. FromBytes relies on it so that the two
  /// TwoHop cases can deserialize into existing objects.
  /// </summary>
  public DiagnosticTestResult() {
    twoHopStats = new LinkRecord();
    twoHopStatsStep2 = new DualLinkRecord();
  }
  /// <summary>
  /// Sets the tag and one value. The tag must be the case that carries that value, because
  /// serialize picks the field by TestName alone. The nested records stay null with this
  /// constructor.
  /// </summary>
  public DiagnosticTestResult(EnumCodec.DiagnosticTestName testName, byte neighborTableUtilization) {
    this.testName = testName;
    this.neighborTableUtilization = neighborTableUtilization;
  }
  public DiagnosticTestResult(EnumCodec.DiagnosticTestName testName, sbyte rssi) {
    this.testName = testName;
    this.rssi = rssi;
  }
  /// <summary>
  /// Leaves TwoHopStatsStep2 null, which matters only if TestName is later set to the Step2 case.
  /// </summary>
  public DiagnosticTestResult(EnumCodec.DiagnosticTestName testName, LinkRecord twoHopStats) {
    this.testName = testName;
    this.twoHopStats = twoHopStats;
  }
  public DiagnosticTestResult(EnumCodec.DiagnosticTestName testName, DualLinkRecord twoHopStatsStep2) {
    this.testName = testName;
    this.twoHopStatsStep2 = twoHopStatsStep2;
  }
  public byte[] ToBytes() {
    byte[] buffer = new byte[serialLength()];
    serialize(buffer, 0);
    return buffer;
  }
  /// <summary>
  /// Writes the tag first, then the one field the tag names. A tag value with no case here writes
  /// the tag alone.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteDiagnosticTestName(_cgen_dest, _cgen_offset, TestName);
    // The case list here, in deserialize and in serialLength must match. A case added to only one
    // of them makes the length or the parse disagree with what was written.
    switch (TestName) {
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, NeighborTableUtilization);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, NumberOfHopsFromSource);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, NHopTest);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, NHopTestStep2);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, LQI);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, LQIStep2);
      break;
    // RSSI is the only signed field, so it goes through the signed-byte writer; RSSIStep2 is
    // unsigned and uses WriteByte.
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI: _cgen_offset = BigEndianCodec.WriteSByte(_cgen_dest, _cgen_offset, RSSI);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2: _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, RSSIStep2);
      break;
    // Delegates to the nested record, which appends its Kind byte and payload right after the tag.
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest: _cgen_offset = TwoHopStats.serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2: _cgen_offset = TwoHopStatsStep2.serialize(_cgen_dest, _cgen_offset);
      break;
    }
    return _cgen_offset;
  }
  public static DiagnosticTestResult FromBytes(byte[] data) {
    return FromBytes(data, 0);
  }
  public static DiagnosticTestResult FromBytes(byte[] data, int offset) {
    DiagnosticTestResult result = new DiagnosticTestResult();
    result.deserialize(data, offset);
    return result;
  }
  /// <summary>
  /// The tag read first decides which field receives the next bytes. Fields for other tags keep
  /// their prior values, which for a FromBytes result are the defaults. An unmatched tag consumes
  /// only the tag.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadDiagnosticTestName(_cgen_src, _cgen_offset, out testName);
    switch (TestName) {
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out neighborTableUtilization);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out numberOfHopsFromSource);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out nHopTest);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out nHopTestStep2);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out lqi);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out lqiStep2);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI: _cgen_offset = BigEndianCodec.ReadSByte(_cgen_src, _cgen_offset, out rssi);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2: _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out rssiStep2);
      break;
    // Deserializes into the existing nested object, so TwoHopStats must be non-null here.
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest: _cgen_offset = TwoHopStats.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2: _cgen_offset = TwoHopStatsStep2.deserialize(_cgen_src, _cgen_offset);
      break;
    }
    return _cgen_offset;
  }
  /// <summary>
  /// The tag size comes from EnumCodec for the current TestName, plus 1 for any single-byte case.
  /// For the TwoHopStatsTest case with a 6-byte payload, the body adds 1 + 6 = 7 after the tag.
  /// </summary>
  public int serialLength() {
    int length = 0;
    length += EnumCodec.SizeOfDiagnosticTestName(TestName);
    switch (TestName) {
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2: length++;
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest: length += TwoHopStats.serialLength();
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2: length += TwoHopStatsStep2.serialLength();
      break;
    }
    return length;
  }
  /// <summary>
  /// Prints the tag through the enum's own ToString, then only the selected value. RSSI uses
  /// default signed formatting with no looked-up format string, unlike the other byte values.
  /// </summary>
  public override string ToString() {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(16813);
    text += TestName.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16774);
    switch (TestName) {
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization: text += StringLookup.GetString(16781);
      text = text + StringLookup.GetString(23326) + NeighborTableUtilization.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource: text += StringLookup.GetString(17004);
      text = text + StringLookup.GetString(23326) + NumberOfHopsFromSource.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest: text += StringLookup.GetString(16961);
      text = text + StringLookup.GetString(23326) + NHopTest.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2: text += StringLookup.GetString(16944);
      text = text + StringLookup.GetString(23326) + NHopTestStep2.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI: text += StringLookup.GetString(16940);
      text = text + StringLookup.GetString(23326) + LQI.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2: text += StringLookup.GetString(16927);
      text = text + StringLookup.GetString(23326) + LQIStep2.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI: text += StringLookup.GetString(16907);
      text += RSSI.ToString();
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2: text += StringLookup.GetString(17147);
      text = text + StringLookup.GetString(23326) + RSSIStep2.ToString(StringLookup.GetString(23495));
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest: text += StringLookup.GetString(17108);
      text += TwoHopStats.ToString();
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2: text += StringLookup.GetString(17076);
      text += TwoHopStatsStep2.ToString();
      break;
    }
    text += StringLookup.GetString(24020);
    return text;
  }
}
/// <summary>
/// Fixed 8-byte record: four single-byte counts followed by two 16-bit latencies.
/// </summary>
public class CounterRecord3 : IRecordSerializer {
  private byte failureCount;
  private byte retryCount;
  private byte dropCount;
  private byte timeoutCount;
  private ushort minLatency;
  private ushort maxLatency;
  public byte FailureCount { get { return failureCount; } set { failureCount = value; } }
  public byte RetryCount { get { return retryCount; } set { retryCount = value; } }
  public byte DropCount { get { return dropCount; } set { dropCount = value; } }
  public byte TimeoutCount { get { return timeoutCount; } set { timeoutCount = value; } }
  public ushort MinLatency { get { return minLatency; } set { minLatency = value; } }
  public ushort MaxLatency { get { return maxLatency; } set { maxLatency = value; } }
  public CounterRecord3() {
  }
  public CounterRecord3(byte failureCount, byte retryCount, byte dropCount, byte timeoutCount, ushort minLatency, ushort maxLatency) {
    this.failureCount = failureCount;
    this.retryCount = retryCount;
    this.dropCount = dropCount;
    this.timeoutCount = timeoutCount;
    this.minLatency = minLatency;
    this.maxLatency = maxLatency;
  }
  public byte[] ToBytes() {
    byte[] buffer = new byte[serialLength()];
    serialize(buffer, 0);
    return buffer;
  }
  /// <summary>
  /// Offsets are the four counts at 0-3, MinLatency at 4-5 and MaxLatency at 6-7. Returns the start
  /// offset plus 8.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FailureCount);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, RetryCount);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DropCount);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, TimeoutCount);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, MinLatency);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, MaxLatency);
    return _cgen_offset;
  }
  public static CounterRecord3 FromBytes(byte[] data) {
    return FromBytes(data, 0);
  }
  public static CounterRecord3 FromBytes(byte[] data, int offset) {
    CounterRecord3 record = new CounterRecord3();
    record.deserialize(data, offset);
    return record;
  }
  /// <summary>
  /// Reads in the same order as serialize, directly into the backing fields.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out failureCount);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out retryCount);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dropCount);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out timeoutCount);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out minLatency);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out maxLatency);
    return _cgen_offset;
  }
  /// <summary>
  /// 1 + 1 + 1 + 1 + 2 + 2 = 8. Keep this in step with serialize, since ToBytes sizes its buffer
  /// from it.
  /// </summary>
  public int serialLength() {
    int length = 0;
    length++;
    length++;
    length++;
    length++;
    length += 2;
    length += 2;
    return length;
  }
  /// <summary>
  /// The two latencies use the same looked-up format as the other 16-bit values, and the four
  /// counts use the byte format.
  /// </summary>
  public override string ToString() {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(16862);
    text = text + StringLookup.GetString(23326) + FailureCount.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16837);
    text = text + StringLookup.GetString(23326) + RetryCount.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(17041);
    text = text + StringLookup.GetString(23326) + DropCount.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(17029);
    text = text + StringLookup.GetString(23326) + TimeoutCount.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(16841);
    text = text + StringLookup.GetString(23326) + MinLatency.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(17270);
    text = text + StringLookup.GetString(23326) + MaxLatency.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(24020);
    return text;
  }
}
