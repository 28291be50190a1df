/*
 * Defines fixed- and variable-length binary records that each write themselves into a
 * caller-supplied byte array, read themselves back, report their encoded length and print
 * themselves. Every writer and reader takes a start offset and returns the offset just past its
 * last field. Composite records pass that offset from child to child in field order, so reading
 * must follow exactly the order that writing used. ToBytes sizes a new array from the length
 * method before writing, so the length method and the writer must stay in step. Reading fills
 * existing objects in place, and records that hold a tagged instruction pick the concrete payload
 * class from the opcode read just before it.
 */
using System;

/// <summary>
/// Twelve 16-bit values encoded back to back with no tag or length prefix, 24 bytes in total; the
/// field order in WriteTo, ReadFrom and GetSize must be the same.
/// </summary>
public class ColorValues {
  private ushort _red;
  private ushort _green;
  private ushort _blue;
  private ushort _white;
  private ushort _amber;
  private ushort _intensity;
  private ushort _cct;
  private ushort _duv;
  private ushort _fadeTime;
  private ushort _x;
  private ushort _y;
  private ushort _vibrancy;

  public ushort Red {
    get { return _red; }
    set { _red = value; }
  }
  public ushort Green {
    get { return _green; }
    set { _green = value; }
  }
  public ushort Blue {
    get { return _blue; }
    set { _blue = value; }
  }
  public ushort White {
    get { return _white; }
    set { _white = value; }
  }
  public ushort Amber {
    get { return _amber; }
    set { _amber = value; }
  }
  public ushort Intensity {
    get { return _intensity; }
    set { _intensity = value; }
  }
  public ushort Cct {
    get { return _cct; }
    set { _cct = value; }
  }
  public ushort Duv {
    get { return _duv; }
    set { _duv = value; }
  }
  public ushort FadeTime {
    get { return _fadeTime; }
    set { _fadeTime = value; }
  }
  public ushort X {
    get { return _x; }
    set { _x = value; }
  }
  public ushort Y {
    get { return _y; }
    set { _y = value; }
  }
  public ushort Vibrancy {
    get { return _vibrancy; }
    set { _vibrancy = value; }
  }

  /// <summary>
  /// Leaves every value at zero; FromBytesAt uses this to get an object that ReadFrom then
  /// overwrites.
  /// </summary>
  public ColorValues() {
  }

  public ColorValues(ushort red, ushort green, ushort blue, ushort white, ushort amber, ushort intensity, ushort cct, ushort duv, ushort fadeTime, ushort x, ushort y, ushort vibrancy) {
    this._red = red;
    this._green = green;
    this._blue = blue;
    this._white = white;
    this._amber = amber;
    this._intensity = intensity;
    this._cct = cct;
    this._duv = duv;
    this._fadeTime = fadeTime;
    this._x = x;
    this._y = y;
    this._vibrancy = vibrancy;
  }

  /// <summary>
  /// Allocates exactly GetSize() bytes (24) and writes from offset 0; the returned end offset is
  /// dropped because it equals the array length.
  /// </summary>
  public byte[] ToBytes() {
    byte[] retVal = new byte[GetSize()];
    WriteTo(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// Writes the twelve values in declaration order, two bytes each, through PrimitiveCodec, and
  /// returns offset + 24; for offset 10 the result is 34. The array needs at least 24 bytes free
  /// from offset.
  /// </summary>
  public int WriteTo(byte[] byteArray, int offset) {
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Red);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Green);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Blue);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, White);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Amber);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Intensity);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Cct);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Duv);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, FadeTime);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, X);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Y);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, Vibrancy);
    return offset;
  }

  public static ColorValues FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  /// <summary>
  /// Reads 24 bytes at offset into a new instance and discards the end offset; call ReadFrom
  /// directly when the position after the record is needed.
  /// </summary>
  public static ColorValues FromBytesAt(byte[] byteArray, int offset) {
    ColorValues retVal = new ColorValues();
    retVal.ReadFrom(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Reads straight into the backing fields through out parameters, bypassing the setters, in the
  /// same order WriteTo uses; returns offset + 24.
  /// </summary>
  public int ReadFrom(byte[] byteArray, int offset) {
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._red);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._green);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._blue);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._white);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._amber);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._intensity);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._cct);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._duv);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._fadeTime);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._x);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._y);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._vibrancy);
    return offset;
  }

  /// <summary>
  /// The size is fixed at 24 (twelve fields of 2 bytes each) whatever the values are.
  /// </summary>
  public int GetSize() {
    int sizeAccumulator = 0;
    sizeAccumulator += 2; // red
    sizeAccumulator += 2; // green
    sizeAccumulator += 2; // blue
    sizeAccumulator += 2; // white
    sizeAccumulator += 2; // amber
    sizeAccumulator += 2; // intensity
    sizeAccumulator += 2; // cct
    sizeAccumulator += 2; // duv
    sizeAccumulator += 2; // fadeTime
    sizeAccumulator += 2; // x
    sizeAccumulator += 2; // y
    sizeAccumulator += 2; // vibrancy
    return sizeAccumulator;
  }
  /// <summary>
  /// Each value prints as 0x plus four lowercase hex digits, so a Red of 255 gives "red: 0x00ff".
  /// The string ends with a newline, so the strings of records that contain this one have embedded
  /// line breaks.
  /// </summary>
  public override string ToString() {
    string retVal = "{";
    retVal += "red: ";
    retVal += "0x" + Red.ToString("x4");
    retVal += ", ";
    retVal += "green: ";
    retVal += "0x" + Green.ToString("x4");
    retVal += ", ";
    retVal += "blue: ";
    retVal += "0x" + Blue.ToString("x4");
    retVal += ", ";
    retVal += "white: ";
    retVal += "0x" + White.ToString("x4");
    retVal += ", ";
    retVal += "amber: ";
    retVal += "0x" + Amber.ToString("x4");
    retVal += ", ";
    retVal += "intensity: ";
    retVal += "0x" + Intensity.ToString("x4");
    retVal += ", ";
    retVal += "cct: ";
    retVal += "0x" + Cct.ToString("x4");
    retVal += ", ";
    retVal += "duv: ";
    retVal += "0x" + Duv.ToString("x4");
    retVal += ", ";
    retVal += "fadeTime: ";
    retVal += "0x" + FadeTime.ToString("x4");
    retVal += ", ";
    retVal += "x: ";
    retVal += "0x" + X.ToString("x4");
    retVal += ", ";
    retVal += "y: ";
    retVal += "0x" + Y.ToString("x4");
    retVal += ", ";
    retVal += "vibrancy: ";
    retVal += "0x" + Vibrancy.ToString("x4");
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes a fixture config followed by a ColorValues with no separator; its length is the
/// fixture's encoded length plus 24.
/// </summary>
public class FixtureState {
  private DmxFixtureConfig _fixture;
  private ColorValues _data;

  public DmxFixtureConfig Fixture {
    get { return _fixture; }
    set { _fixture = value; }
  }
  public ColorValues Colors {
    get { return _data; }
    set { _data = value; }
  }

  /// <summary>
  /// Creates both children up front because ReadFrom fills existing objects rather than
  /// constructing new ones.
  /// </summary>
  public FixtureState() {
    this._fixture = new DmxFixtureConfig();
    this._data = new ColorValues();
  }

  /// <summary>
  /// Stores the given references as they are, so later changes to either object show through this
  /// one; a null argument makes WriteTo, ReadFrom, GetSize and ToString throw a
  /// NullReferenceException.
  /// </summary>
  public FixtureState(DmxFixtureConfig fixture, ColorValues data) {
    this._fixture = fixture;
    this._data = data;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[GetSize()];
    WriteTo(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// Each child returns its end offset, and that offset becomes the next child's start.
  /// </summary>
  public int WriteTo(byte[] byteArray, int offset) {
    offset = Fixture.WriteTo(byteArray, offset);
    offset = Colors.WriteTo(byteArray, offset);
    return offset;
  }

  public static FixtureState FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static FixtureState FromBytesAt(byte[] byteArray, int offset) {
    FixtureState retVal = new FixtureState();
    retVal.ReadFrom(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// The fixture's encoded length decides where the colors begin, so the fixture must be read
  /// first, as WriteTo wrote it.
  /// </summary>
  public int ReadFrom(byte[] byteArray, int offset) {
    offset = Fixture.ReadFrom(byteArray, offset);
    offset = Colors.ReadFrom(byteArray, offset);
    return offset;
  }

  /// <summary>
  /// If the fixture reports 6 bytes, the total is 6 + 24 = 30.
  /// </summary>
  public int GetSize() {
    int sizeAccumulator = 0;
    sizeAccumulator += Fixture.GetSerializedSize();
    sizeAccumulator += Colors.GetSize();
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "fixture: ";
    retVal += Fixture.ToString();
    retVal += ", ";
    retVal += "data: ";
    retVal += Colors.ToString();
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes a fixture, a ColorValues, a 4-byte duration and a 1-byte options value in that order;
/// ShowInstructionEntry2 reads this class when the opcode is DmxScene.
/// </summary>
public class DmxSceneData : ICounterCodec {
  private DmxFixtureConfig _fixture;
  private ColorValues _data;
  private UInt32 _durationMs;
  private Byte _options;

  public DmxFixtureConfig Fixture {
    get { return _fixture; }
    set { _fixture = value; }
  }
  public ColorValues Data {
    get { return _data; }
    set { _data = value; }
  }
  public UInt32 DurationMs {
    get { return _durationMs; }
    set { _durationMs = value; }
  }
  public Byte Options {
    get { return _options; }
    set { _options = value; }
  }

  /// <summary>
  /// Duration and options start at zero; both children are created up front so Deserialize can fill
  /// them.
  /// </summary>
  public DmxSceneData() {
    this._fixture = new DmxFixtureConfig();
    this._data = new ColorValues();
  }

  public DmxSceneData(DmxFixtureConfig fixture, ColorValues data, UInt32 durationMs, Byte options) {
    this._fixture = fixture;
    this._data = data;
    this._durationMs = durationMs;
    this._options = options;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// Returns the offset just past the options byte, which is SerialLength() bytes after the start
  /// offset.
  /// </summary>
  public int Serialize(byte[] byteArray, int offset) {
    offset = Fixture.WriteTo(byteArray, offset);
    offset = Data.WriteTo(byteArray, offset);
    offset = PrimitiveCodec.WriteUInt32(byteArray, offset, DurationMs);
    offset = PrimitiveCodec.WriteByte(byteArray, offset, Options);
    return offset;
  }

  public static DmxSceneData FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static DmxSceneData FromBytesAt(byte[] byteArray, int offset) {
    DmxSceneData retVal = new DmxSceneData();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Reads in the same order Serialize writes; the duration and options go straight into the
  /// backing fields.
  /// </summary>
  public int Deserialize(byte[] byteArray, int offset) {
    offset = Fixture.ReadFrom(byteArray, offset);
    offset = Data.ReadFrom(byteArray, offset);
    offset = PrimitiveCodec.ReadUInt32(byteArray, offset, out this._durationMs);
    offset = PrimitiveCodec.ReadByte(byteArray, offset, out this._options);
    return offset;
  }

  /// <summary>
  /// Fixture length + 24 + 4 + 1; with a 6-byte fixture this is 35.
  /// </summary>
  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += Fixture.GetSerializedSize();
    sizeAccumulator += Data.GetSize();
    sizeAccumulator += 4; // durationMs
    sizeAccumulator += 1; // options
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "fixture: ";
    retVal += Fixture.ToString();
    retVal += ", ";
    retVal += "data: ";
    retVal += Data.ToString();
    retVal += ", ";
    retVal += "durationMs: ";
    // The duration prints as eight hex digits and the options as two, matching their encoded
    // widths.
    retVal += "0x" + DurationMs.ToString("x8");
    retVal += ", ";
    retVal += "options: ";
    retVal += "0x" + Options.ToString("x2");
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes a fixture followed by two ColorValues, initial then destination; the two color blocks
/// have the same shape, so only their position tells them apart.
/// </summary>
public class DmxSceneStepData : ICounterCodec {
  private DmxFixtureConfig _fixture;
  private ColorValues _initState;
  private ColorValues _destState;

  public DmxFixtureConfig Fixture {
    get { return _fixture; }
    set { _fixture = value; }
  }
  public ColorValues InitState {
    get { return _initState; }
    set { _initState = value; }
  }
  public ColorValues DestState {
    get { return _destState; }
    set { _destState = value; }
  }

  /// <summary>
  /// Creates all three children up front so Deserialize can fill them in place.
  /// </summary>
  public DmxSceneStepData() {
    this._fixture = new DmxFixtureConfig();
    this._initState = new ColorValues();
    this._destState = new ColorValues();
  }

  public DmxSceneStepData(DmxFixtureConfig fixture, ColorValues initState, ColorValues destState) {
    this._fixture = fixture;
    this._initState = initState;
    this._destState = destState;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// InitState must come before DestState here and in Deserialize; changing the order on one side
  /// only would swap the two states when they are read back.
  /// </summary>
  public int Serialize(byte[] byteArray, int offset) {
    offset = Fixture.WriteTo(byteArray, offset);
    offset = InitState.WriteTo(byteArray, offset);
    offset = DestState.WriteTo(byteArray, offset);
    return offset;
  }

  public static DmxSceneStepData FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static DmxSceneStepData FromBytesAt(byte[] byteArray, int offset) {
    DmxSceneStepData retVal = new DmxSceneStepData();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  public int Deserialize(byte[] byteArray, int offset) {
    offset = Fixture.ReadFrom(byteArray, offset);
    offset = InitState.ReadFrom(byteArray, offset);
    offset = DestState.ReadFrom(byteArray, offset);
    return offset;
  }

  /// <summary>
  /// Fixture length + 2 × 24, so a 6-byte fixture gives 54.
  /// </summary>
  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += Fixture.GetSerializedSize();
    sizeAccumulator += InitState.GetSize();
    sizeAccumulator += DestState.GetSize();
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "fixture: ";
    retVal += Fixture.ToString();
    retVal += ", ";
    retVal += "initState: ";
    retVal += InitState.ToString();
    retVal += ", ";
    retVal += "destState: ";
    retVal += DestState.ToString();
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes an opcode tag followed by a payload whose class, and therefore length, depends on that
/// tag.
/// </summary>
public class ShowInstructionEntry2 : IRegionCodec {
  private EnumCodec.ShowInstructionType _opcode;
  private ICounterCodec _ShowInstruction;

  public EnumCodec.ShowInstructionType Opcode {
    get { return _opcode; }
    set { _opcode = value; }
  }
  public ICounterCodec Instruction {
    get { return _ShowInstruction; }
    set { _ShowInstruction = value; }
  }
  /// <summary>
  /// These accessors use as, so each returns null when the payload is of another class; for
  /// example, LoopInstruction is null after reading a DmxScene entry.
  /// </summary>
  public SceneSequence LoopInstruction {
    get { return _ShowInstruction as SceneSequence; }
  }
  public DmxSceneData DmxSceneInstruction {
    get { return _ShowInstruction as DmxSceneData; }
  }
  public EmptyPayload4 GenericInstruction {
    get { return _ShowInstruction as EmptyPayload4; }
  }

  /// <summary>
  /// Leaves Instruction null, so Serialize, SerialLength and ToString throw until a payload is
  /// assigned or Deserialize runs.
  /// </summary>
  public ShowInstructionEntry2() {
  }

  /// <summary>
  /// The opcode and the payload are stored separately and Serialize writes them as given, so
  /// Deserialize rebuilds the same class only when the opcode is the one its switch maps to that
  /// class.
  /// </summary>
  public ShowInstructionEntry2(EnumCodec.ShowInstructionType opcode, ICounterCodec ShowInstruction) {
    this._opcode = opcode;
    this._ShowInstruction = ShowInstruction;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// The tag is written before the payload because the reader needs the tag to choose which class
  /// to read.
  /// </summary>
  public int Serialize(byte[] byteArray, int offset) {
    offset = EnumCodec.WriteShowInstructionType(byteArray, offset, Opcode);
    offset = Instruction.Serialize(byteArray, offset);
    return offset;
  }

  public static ShowInstructionEntry2 FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static ShowInstructionEntry2 FromBytesAt(byte[] byteArray, int offset) {
    ShowInstructionEntry2 retVal = new ShowInstructionEntry2();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Reads the tag, then creates a new payload: Loop gives SceneSequence, DmxScene gives
  /// DmxSceneData, and any other value gives EmptyPayload4. Each branch replaces any earlier
  /// Instruction, and the payload's own Deserialize decides how many bytes are used.
  /// </summary>
  public int Deserialize(byte[] byteArray, int offset) {
    offset = EnumCodec.ReadShowInstructionType(byteArray, offset, out this._opcode);
    switch (Opcode) {
      case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
        Instruction = new SceneSequence();
        offset = Instruction.Deserialize(byteArray, offset);
        break;
      case EnumCodec.ShowInstructionType.kShowInstructionType_DmxScene:
        Instruction = new DmxSceneData();
        offset = Instruction.Deserialize(byteArray, offset);
        break;
      default:
        Instruction = new EmptyPayload4();
        offset = Instruction.Deserialize(byteArray, offset);
        break;
    }
    return offset;
  }

  /// <summary>
  /// The tag width comes from EnumCodec for the current Opcode, so Opcode and Instruction must both
  /// be set before sizing.
  /// </summary>
  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += EnumCodec.ShowInstructionTypeSize(Opcode);
    sizeAccumulator += Instruction.SerialLength();
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "opcode: ";
    retVal += Opcode.ToString();
    retVal += ", ";
    retVal += "ShowInstruction: ";
    retVal += Instruction.ToString();
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes an address header, a 16-bit entry count, then that many variable-length entries with no
/// per-entry length, so an entry can only be found by reading every entry before it.
/// </summary>
public class ShowBlock : IRegionCodec {
  /// <summary>
  /// 65535 is also the largest UInt16 value, so the i &lt; kNumUniverses checks never end a loop
  /// earlier than i &lt; NumUnits does.
  /// </summary>
  public const uint kNumUniverses = 65535u;

  private OblaniaMessage _address;
  private UInt16 _numUnits;
  private ShowInstructionEntry2[] _units;

  public OblaniaMessage Address {
    get { return _address; }
    set { _address = value; }
  }
  public UInt16 NumUnits {
    get { return _numUnits; }
    set { _numUnits = value; }
  }
  public ShowInstructionEntry2[] Units {
    get { return _units; }
    set { _units = value; }
  }

  /// <summary>
  /// Allocates 65535 empty entries so that Deserialize can fill whatever count it reads; every
  /// default-constructed or FromBytes instance creates that many objects, whatever NumUnits turns
  /// out to be.
  /// </summary>
  public ShowBlock() {
    this._address = new OblaniaMessage();
    this._units = new ShowInstructionEntry2[kNumUniverses];
    for(int i = 0; i < Units.Length; i++) {
      this.Units[i] = new ShowInstructionEntry2();
    }
  }

  /// <summary>
  /// Uses the array as given. It must hold at least NumUnits entries, each with a payload, or
  /// Serialize and SerialLength index past the end or reach a null Instruction; entries beyond
  /// NumUnits are ignored.
  /// </summary>
  public ShowBlock(OblaniaMessage address, UInt16 numUnits, ShowInstructionEntry2[] units) {
    this._address = address;
    this._numUnits = numUnits;
    this._units = units;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// Writes the stored NumUnits rather than Units.Length; with NumUnits 2 and a 5-element array,
  /// only the first two entries are written.
  /// </summary>
  public int Serialize(byte[] byteArray, int offset) {
    offset = Address.WriteTo(byteArray, offset);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, NumUnits);
    for(int i = 0; i < NumUnits && i < kNumUniverses; i++) {
      offset = Units[i].Serialize(byteArray, offset);
    }
    return offset;
  }

  public static ShowBlock FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static ShowBlock FromBytesAt(byte[] byteArray, int offset) {
    ShowBlock retVal = new ShowBlock();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Each entry read gets a new payload from its own Deserialize; entries past the count keep their
  /// previous contents.
  /// </summary>
  public int Deserialize(byte[] byteArray, int offset) {
    offset = Address.ReadFrom(byteArray, offset);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._numUnits);
    for(int i = 0; i < NumUnits && i < kNumUniverses; i++) {
      offset = Units[i].Deserialize(byteArray, offset);
    }
    return offset;
  }

  /// <summary>
  /// Entry lengths are added one by one because they vary with the opcode; a 6-byte address with
  /// entries of 30 and 4 bytes gives 6 + 2 + 34 = 42.
  /// </summary>
  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += Address.GetSerializedSize();
    sizeAccumulator += 2; // numUnits
    for(int i = 0; i < NumUnits && i < kNumUniverses; i++) {
      sizeAccumulator += Units[i].SerialLength();
    }
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "address: ";
    retVal += Address.ToString();
    retVal += ", ";
    retVal += "numUnits: ";
    retVal += "0x" + NumUnits.ToString("x4");
    retVal += ", ";
    retVal += "units: ";
    string sep = "[";
    int i;
    // Prints only the first NumUnits entries, separated by ", ", and each entry's string carries
    // its own trailing newline.
    for(i = 0; i < NumUnits; i++) {
      retVal += sep;
      retVal += Units[i].ToString();
      sep = ", ";
    }
    retVal += "]";
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Has the same address-and-count header as ShowBlock but no entries after it; its length is the
/// address length + 2.
/// </summary>
public class UnitRange : IRegionCodec {
  private OblaniaMessage _address;
  private UInt16 _numUnits;

  public OblaniaMessage Address {
    get { return _address; }
    set { _address = value; }
  }
  public UInt16 NumUnits {
    get { return _numUnits; }
    set { _numUnits = value; }
  }

  /// <summary>
  /// NumUnits starts at zero; the address is created up front so Deserialize can fill it.
  /// </summary>
  public UnitRange() {
    this._address = new OblaniaMessage();
  }

  public UnitRange(OblaniaMessage address, UInt16 numUnits) {
    this._address = address;
    this._numUnits = numUnits;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  public int Serialize(byte[] byteArray, int offset) {
    offset = Address.WriteTo(byteArray, offset);
    offset = PrimitiveCodec.WriteUInt16(byteArray, offset, NumUnits);
    return offset;
  }

  public static UnitRange FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static UnitRange FromBytesAt(byte[] byteArray, int offset) {
    UnitRange retVal = new UnitRange();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  public int Deserialize(byte[] byteArray, int offset) {
    offset = Address.ReadFrom(byteArray, offset);
    offset = PrimitiveCodec.ReadUInt16(byteArray, offset, out this._numUnits);
    return offset;
  }

  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += Address.GetSerializedSize();
    sizeAccumulator += 2; // numUnits
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "address: ";
    retVal += Address.ToString();
    retVal += ", ";
    retVal += "numUnits: ";
    retVal += "0x" + NumUnits.ToString("x4");
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes an address, a 1-byte options value, a 4-byte fade time, an opcode tag, then a payload
/// chosen by that tag.
/// </summary>
public class ShowStep : IRegionCodec {
  private OblaniaMessage _address;
  private Byte _options;
  private UInt32 _fadeMs;
  private EnumCodec.ShowInstructionType _opcode;
  private ICounterCodec _instruction;

  public OblaniaMessage Address {
    get { return _address; }
    set { _address = value; }
  }
  public Byte Options {
    get { return _options; }
    set { _options = value; }
  }
  public UInt32 FadeMs {
    get { return _fadeMs; }
    set { _fadeMs = value; }
  }
  public EnumCodec.ShowInstructionType Opcode {
    get { return _opcode; }
    set { _opcode = value; }
  }
  public ICounterCodec Instruction {
    get { return _instruction; }
    set { _instruction = value; }
  }
  public DmxSceneStepData DmxSceneStep {
    get { return _instruction as DmxSceneStepData; }
  }
  public EmptyPayload4 GenericInstruction {
    get { return _instruction as EmptyPayload4; }
  }

  /// <summary>
  /// Only the address is created; Instruction stays null, so Serialize, SerialLength and ToString
  /// throw until it is set or Deserialize runs.
  /// </summary>
  public ShowStep() {
    this._address = new OblaniaMessage();
  }

  public ShowStep(OblaniaMessage address, Byte options, UInt32 fadeMs, EnumCodec.ShowInstructionType opcode, ICounterCodec instruction) {
    this._address = address;
    this._options = options;
    this._fadeMs = fadeMs;
    this._opcode = opcode;
    this._instruction = instruction;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[SerialLength()];
    Serialize(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// The tag comes directly before the payload so the reader can choose the payload class;
  /// Instruction has to be the class Deserialize maps Opcode to, or the bytes read back
  /// differently.
  /// </summary>
  public int Serialize(byte[] byteArray, int offset) {
    offset = Address.WriteTo(byteArray, offset);
    offset = PrimitiveCodec.WriteByte(byteArray, offset, Options);
    offset = PrimitiveCodec.WriteUInt32(byteArray, offset, FadeMs);
    offset = EnumCodec.WriteShowInstructionType(byteArray, offset, Opcode);
    offset = Instruction.Serialize(byteArray, offset);
    return offset;
  }

  public static ShowStep FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static ShowStep FromBytesAt(byte[] byteArray, int offset) {
    ShowStep retVal = new ShowStep();
    retVal.Deserialize(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Only the DmxSceneStep opcode produces DmxSceneStepData. Every other value produces
  /// EmptyPayload4, including the Loop and DmxScene values that ShowInstructionEntry2 maps to
  /// richer payloads.
  /// </summary>
  public int Deserialize(byte[] byteArray, int offset) {
    offset = Address.ReadFrom(byteArray, offset);
    offset = PrimitiveCodec.ReadByte(byteArray, offset, out this._options);
    offset = PrimitiveCodec.ReadUInt32(byteArray, offset, out this._fadeMs);
    offset = EnumCodec.ReadShowInstructionType(byteArray, offset, out this._opcode);
    if (Opcode == EnumCodec.ShowInstructionType.kShowInstructionType_DmxSceneStep) {
      Instruction = new DmxSceneStepData();
      offset = Instruction.Deserialize(byteArray, offset);
    } else {
      Instruction = new EmptyPayload4();
      offset = Instruction.Deserialize(byteArray, offset);
    }
    return offset;
  }

  /// <summary>
  /// Address length + 1 + 4 + tag width + payload length; the tag width depends on Opcode, so
  /// Opcode must be set first.
  /// </summary>
  public int SerialLength() {
    int sizeAccumulator = 0;
    sizeAccumulator += Address.GetSerializedSize();
    sizeAccumulator += 1; // options
    sizeAccumulator += 4; // fadeMs
    sizeAccumulator += EnumCodec.ShowInstructionTypeSize(Opcode);
    sizeAccumulator += Instruction.SerialLength();
    return sizeAccumulator;
  }
  public override string ToString() {
    string retVal = "{";
    retVal += "address: ";
    retVal += Address.ToString();
    retVal += ", ";
    retVal += "options: ";
    retVal += "0x" + Options.ToString("x2");
    retVal += ", ";
    retVal += "fadeMs: ";
    retVal += "0x" + FadeMs.ToString("x8");
    retVal += ", ";
    retVal += "opcode: ";
    retVal += Opcode.ToString();
    retVal += ", ";
    retVal += "ShowInstruction: ";
    retVal += Instruction.ToString();
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}

/// <summary>
/// Encodes two 32-bit values followed by an ExtendedAddress; its length is 8 plus the address's
/// encoded length.
/// </summary>
public class AddressEntry {
  private UInt32 _inUse;
  private UInt32 _invalid;
  private ExtendedAddress _address;

  public UInt32 InUse {
    get { return _inUse; }
    set { _inUse = value; }
  }
  public UInt32 Invalid {
    get { return _invalid; }
    set { _invalid = value; }
  }
  public ExtendedAddress Address {
    get { return _address; }
    set { _address = value; }
  }

  /// <summary>
  /// Creates the address up front so that ReadFrom can fill it through Deserialize.
  /// </summary>
  public AddressEntry() {
    this._address = new ExtendedAddress();
  }

  public AddressEntry(UInt32 inUse, UInt32 invalid, ExtendedAddress address) {
    this._inUse = inUse;
    this._invalid = invalid;
    this._address = address;
  }

  public byte[] ToBytes() {
    byte[] retVal = new byte[GetSize()];
    WriteTo(retVal, 0);
    return retVal;
  }

  /// <summary>
  /// The address is written last through its Serialize method, and its returned offset becomes this
  /// record's end offset.
  /// </summary>
  public int WriteTo(byte[] byteArray, int offset) {
    offset = PrimitiveCodec.WriteUInt32(byteArray, offset, InUse);
    offset = PrimitiveCodec.WriteUInt32(byteArray, offset, Invalid);
    offset = Address.Serialize(byteArray, offset);
    return offset;
  }

  public static AddressEntry FromBytes(byte[] byteArray) { 
    return FromBytesAt(byteArray, 0);
  }

  public static AddressEntry FromBytesAt(byte[] byteArray, int offset) {
    AddressEntry retVal = new AddressEntry();
    retVal.ReadFrom(byteArray, offset);
    return retVal;
  }

  /// <summary>
  /// Reads in the same order WriteTo wrote: the two 32-bit values go into the backing fields, then
  /// the existing address fills itself.
  /// </summary>
  public int ReadFrom(byte[] byteArray, int offset) {
    offset = PrimitiveCodec.ReadUInt32(byteArray, offset, out this._inUse);
    offset = PrimitiveCodec.ReadUInt32(byteArray, offset, out this._invalid);
    offset = Address.Deserialize(byteArray, offset);
    return offset;
  }

  /// <summary>
  /// With a 10-byte address the total is 4 + 4 + 10 = 18.
  /// </summary>
  public int GetSize() {
    int sizeAccumulator = 0;
    sizeAccumulator += 4; // inUse
    sizeAccumulator += 4; // invalid
    sizeAccumulator += Address.SerialLength();
    return sizeAccumulator;
  }
  /// <summary>
  /// Both 32-bit values print as eight hex digits; the address's own string, with its trailing
  /// newline, is embedded as it is.
  /// </summary>
  public override string ToString() {
    string retVal = "{";
    retVal += "inUse: ";
    retVal += "0x" + InUse.ToString("x8");
    retVal += ", ";
    retVal += "invalid: ";
    retVal += "0x" + Invalid.ToString("x8");
    retVal += ", ";
    retVal += "address: ";
    retVal += Address.ToString();
    retVal += "}";
    retVal += "\n";
    return retVal;
  }
}
