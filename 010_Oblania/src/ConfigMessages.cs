/*
 * Defines fixed-layout binary messages that each pack their fields into a byte array in
 * declaration order and read them back the same way. Every type follows the same pattern:
 * serialLength (or SerialLength) sums the field sizes, ToBytes allocates exactly that many bytes
 * and calls serialize at offset 0, and FromBytesAt builds a default instance and calls deserialize
 * into it. serialize and deserialize take a start offset and return the offset after the last byte
 * they handled, so messages can be nested or placed one after another in a shared buffer. Field
 * encoding is delegated to PrimitiveCodec, EnumCodec and nested types such as DeviceAddress and
 * AcLimits. ArtNetConfigMessage is the only variable-shape message: a type tag decides which
 * payload record follows.
 */
using System;
using System.Linq;

/// <summary>
/// Wire layout: one count byte, then min(count, 50) ushort logicals, then min(count, 50) retry
/// bytes, then the nested status. A single count governs both arrays, so Logicals and Retries are
/// expected to stay the same length.
/// </summary>
public  class LogicalChannelsMessage : SerializableBase {

  /// <summary>
  /// Caps on how many array elements are written, read, sized and printed, whatever LogicalCount
  /// holds; also the allocation size for the default constructor's arrays.
  /// </summary>
  public const uint MaxLogicalCount = 50;
  public const uint MaxRetryCount = 50;

  /// <summary>
  /// Raw count byte, serialized as-is even when above the caps, so the receiver sees the true value
  /// but only the capped number of elements.
  /// </summary>
  private byte _logicalCount;
  private ushort[] _logicals;
  private byte[] _retries;
  private Oblania.Generated.OblaniaStatus _status;
  public  byte LogicalCount { get { return _logicalCount; } set { _logicalCount = value; } }
  public  ushort[] Logicals { get { return _logicals; } set { _logicals = value; } }
  public  byte[] Retries { get { return _retries; } set { _retries = value; } }
  public  Oblania.Generated.OblaniaStatus Status { get { return _status; } set { _status = value; } }

  /// <summary>
  /// Pre-allocates both arrays at full capacity and a status object, because deserialize writes
  /// into existing array slots and calls into Status rather than creating them.
  /// </summary>
  public LogicalChannelsMessage () {
    _logicals = new ushort[LogicalChannelsMessage.MaxLogicalCount];
  _retries = new byte[LogicalChannelsMessage.MaxRetryCount];
  _status = new Oblania.Generated.OblaniaStatus();
  }

  /// <summary>
  /// Stores the given arrays by reference, not copies; they must hold at least min(logicalCount,
  /// 50) elements or serialize throws IndexOutOfRangeException.
  /// </summary>
  public LogicalChannelsMessage (
    byte logicalCount,
    ushort[] logicals,
    byte[] retries,
    Oblania.Generated.OblaniaStatus status
    )
  {
    _logicalCount = logicalCount;
    _logicals = logicals;
    _retries = retries;
    _status = status;

  }

  /// <summary>
  /// Sizing before writing means the buffer is exactly filled; the returned end offset from
  /// serialize is not needed because it equals the array length.
  /// </summary>
  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// Order here must match deserialize and serialLength exactly: count, logicals, retries, status.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.LogicalCount);
    // Example: LogicalCount 3 writes Logicals[0..2]; LogicalCount 60 writes only Logicals[0..49]
    // while the count byte still says 60.
    for (int i1 = 0; i1 < this.LogicalCount && i1 < LogicalChannelsMessage.MaxLogicalCount; i1++) {
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Logicals[i1]);
    }
    // Uses the same LogicalCount as the logicals loop, so Retries is indexed in parallel with
    // Logicals.
    for (int i1 = 0; i1 < this.LogicalCount && i1 < LogicalChannelsMessage.MaxRetryCount; i1++) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Retries[i1]);
    }
    // Status is written last, starting at whatever offset the two arrays left.
    _cgen_offset = this.Status.serialize(_cgen_dest, _cgen_offset);
    return _cgen_offset;

  }

  public static LogicalChannelsMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  /// <summary>
  /// The end offset returned by deserialize is discarded; callers that need to know where the next
  /// field begins should call deserialize on an instance themselves.
  /// </summary>
  public static LogicalChannelsMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    LogicalChannelsMessage _cgen_tmp = new LogicalChannelsMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  /// <summary>
  /// Fills this instance in place, so the arrays must already have capacity for min(count, 50)
  /// elements; a default-constructed instance has 50.
  /// </summary>
  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    // The count byte read here bounds both loops below, capped at 50 so an input count up to 255
    // cannot overrun the 50-element arrays.
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._logicalCount);
    for (int i1 = 0; i1 < this.LogicalCount && i1 < LogicalChannelsMessage.MaxLogicalCount; i1++) {
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._logicals[i1]);
    }
    for (int i1 = 0; i1 < this.LogicalCount && i1 < LogicalChannelsMessage.MaxRetryCount; i1++) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._retries[i1]);
    }
    _cgen_offset = this.Status.deserialize(_cgen_src, _cgen_offset);
    return _cgen_offset;

  }

  /// <summary>
  /// Worked size: LogicalCount 3 gives 1 + 3*2 + 3*1 = 10 bytes plus the status length;
  /// LogicalCount 60 gives 1 + 50*2 + 50*1 = 151 plus status.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += 1;
    // Each logical is a ushort and takes two bytes; the Min mirrors the cap applied by the
    // serialize loop.
    _cgen_length += (int)Math.Min(this.LogicalCount, LogicalChannelsMessage.MaxLogicalCount) * 2;
    _cgen_length += (int)Math.Min(this.LogicalCount, LogicalChannelsMessage.MaxRetryCount) * 1;
    _cgen_length += this.Status.serialLength();
    return _cgen_length;

  }

  /// <summary>
  /// Prints the count and arrays in hex, limited by the same caps as serialization, and ends the
  /// text with a newline.
  /// </summary>
  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "numLogicals: ";
    _cgen_result += "0x" + this.LogicalCount.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "logicals: "; {
      var _cgen_sep = "[";
      // The separator starts as "[" and becomes ", " after the first element, so an empty list
      // prints as just "]".
      for (int _cgen_index = 0; _cgen_index < this.LogicalCount && _cgen_index < LogicalChannelsMessage.MaxLogicalCount; _cgen_index++) {
        _cgen_result += _cgen_sep;
        _cgen_result += "0x" + this.Logicals[_cgen_index].ToString("x4");
        _cgen_sep = ", ";
      }
      _cgen_result += "]";
    }
    _cgen_result += ", ";
    _cgen_result += "retries: "; {
      var _cgen_sep = "[";
      for (int _cgen_index = 0; _cgen_index < this.LogicalCount && _cgen_index < LogicalChannelsMessage.MaxRetryCount; _cgen_index++) {
        _cgen_result += _cgen_sep;
        _cgen_result += "0x" + this.Retries[_cgen_index].ToString("x2");
        _cgen_sep = ", ";
      }
      _cgen_result += "]";
    }
    _cgen_result += ", ";
    _cgen_result += "status: ";
    _cgen_result += this.Status.ToString();
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Wraps a single DeviceAddress and delegates writing, reading and sizing entirely to it, so its
/// byte layout is whatever DeviceAddress produces.
/// </summary>
public  class AddressMessage2 : SerializableBase {


  private DeviceAddress _address;
  public  DeviceAddress Address { get { return _address; } set { _address = value; } }

  /// <summary>
  /// Allocates the address up front so deserialize has an object to read into.
  /// </summary>
  public AddressMessage2 () {
    _address = new DeviceAddress();
  }

  public AddressMessage2 (
    DeviceAddress address
    )
  {
    _address = address;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// The nested WriteTo returns the next offset, which is passed straight back so this message can
  /// sit inside a larger buffer.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = this.Address.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;

  }

  public static AddressMessage2 FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static AddressMessage2 FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    AddressMessage2 _cgen_tmp = new AddressMessage2();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = this.Address.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;

  }

  /// <summary>
  /// Length comes only from the address's own size report; if that disagrees with what WriteTo
  /// writes, ToBytes allocates the wrong size.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += this.Address.GetSerializedSize();
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "addr: ";
    _cgen_result += this.Address.ToString();
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Fixed 17-byte layout: one enable byte followed by exactly 16 Nmk bytes.
/// </summary>
public  class OverrideNmkMessage : SerializableBase {

  /// <summary>
  /// Fixed element count for Nmk; the array is always written and read in full, with no length
  /// prefix on the wire.
  /// </summary>
  public const uint NmkLength = 16;

  private byte _enableOverride;
  private byte[] _nmk;
  public  byte EnableOverride { get { return _enableOverride; } set { _enableOverride = value; } }
  public  byte[] Nmk { get { return _nmk; } set { _nmk = value; } }

  /// <summary>
  /// Sizes Nmk to 16 so deserialize can fill it in place.
  /// </summary>
  public OverrideNmkMessage () {
    _nmk = new byte[OverrideNmkMessage.NmkLength];
  }

  public OverrideNmkMessage (
    byte enableOverride,
    byte[] nmk
    )
  {
    _enableOverride = enableOverride;
    _nmk = nmk;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// Always writes 16 Nmk bytes, so an array supplied through the two-argument constructor must
  /// have at least 16 elements; extra elements are ignored.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.EnableOverride);
    // Loop bound is the constant, not Nmk.Length, which keeps the wire size fixed independent of
    // the array given.
    for (int i1 = 0; i1 < OverrideNmkMessage.NmkLength; i1++) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Nmk[i1]);
    }
    return _cgen_offset;

  }

  public static OverrideNmkMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static OverrideNmkMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    OverrideNmkMessage _cgen_tmp = new OverrideNmkMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  /// <summary>
  /// Reads into the existing Nmk array slots, which is why the default constructor allocates it.
  /// </summary>
  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._enableOverride);
    for (int i1 = 0; i1 < OverrideNmkMessage.NmkLength; i1++) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._nmk[i1]);
    }
    return _cgen_offset;

  }

  /// <summary>
  /// 1 enable byte plus 16 * 1 Nmk bytes gives 17.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += 1;
    _cgen_length += (int)OverrideNmkMessage.NmkLength * 1;
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "enable_override: ";
    _cgen_result += "0x" + this.EnableOverride.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "nmk: "; {
      var _cgen_sep = "[";
      for (int _cgen_index = 0; _cgen_index < OverrideNmkMessage.NmkLength; _cgen_index++) {
        _cgen_result += _cgen_sep;
        _cgen_result += "0x" + this.Nmk[_cgen_index].ToString("x2");
        _cgen_sep = ", ";
      }
      _cgen_result += "]";
    }
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Wraps one AcLimits and delegates its layout to AcLimits' WriteTo, ReadFrom and GetSize.
/// </summary>
public  class ThresholdsMessage : SerializableBase {


  private AcLimits _thresholds;
  public  AcLimits Thresholds { get { return _thresholds; } set { _thresholds = value; } }

  public ThresholdsMessage () {
    _thresholds = new AcLimits();
  }

  public ThresholdsMessage (
    AcLimits thresholds
    )
  {
    _thresholds = thresholds;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = this.Thresholds.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;

  }

  public static ThresholdsMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static ThresholdsMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    ThresholdsMessage _cgen_tmp = new ThresholdsMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = this.Thresholds.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;

  }

  /// <summary>
  /// Sized via GetSize while written via WriteTo; both come from AcLimits and must agree for
  /// ToBytes to fill its buffer exactly.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += this.Thresholds.GetSize();
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "thresholds: ";
    _cgen_result += this.Thresholds.ToString();
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Same byte layout as ThresholdsMessage (a single AcLimits), kept as a separate type; bytes
/// written by one can be read by the other.
/// </summary>
public  class ThresholdsCopyMessage : SerializableBase {


  private AcLimits _thresholds;
  public  AcLimits Thresholds { get { return _thresholds; } set { _thresholds = value; } }

  public ThresholdsCopyMessage () {
    _thresholds = new AcLimits();
  }

  public ThresholdsCopyMessage (
    AcLimits thresholds
    )
  {
    _thresholds = thresholds;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = this.Thresholds.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;

  }

  public static ThresholdsCopyMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static ThresholdsCopyMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    ThresholdsCopyMessage _cgen_tmp = new ThresholdsCopyMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = this.Thresholds.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;

  }

  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += this.Thresholds.GetSize();
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "thresholds: ";
    _cgen_result += this.Thresholds.ToString();
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// A three-byte record (one enabled byte, one ushort universe) that implements IRecordCodec, so
/// ArtNetConfigMessage can hold it as a payload and call its PascalCase Serialize, Deserialize and
/// SerialLength.
/// </summary>
public  class DmxUniverseConfig : IRecordCodec {

  private byte _enabled;
  private ushort _universe;
  public  byte Enabled { get { return _enabled; } set { _enabled = value; } }
  public  ushort Universe { get { return _universe; } set { _universe = value; } }

  public DmxUniverseConfig () {
  }

  public DmxUniverseConfig (
    byte enabled,
    ushort universe
    )
  {
    _enabled = enabled;
    _universe = universe;

  }

  /// <summary>
  /// Same size-then-write pattern as the other messages, but using this type's PascalCase method
  /// names required by IRecordCodec.
  /// </summary>
  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[SerialLength()];
    Serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int Serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Enabled);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Universe);
    return _cgen_offset;

  }

  public static DmxUniverseConfig FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static DmxUniverseConfig FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    DmxUniverseConfig _cgen_tmp = new DmxUniverseConfig();
    _cgen_tmp.Deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int Deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._enabled);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._universe);
    return _cgen_offset;

  }

  /// <summary>
  /// 1 byte for Enabled plus 2 for the ushort Universe gives 3.
  /// </summary>
  public int SerialLength () {
    int _cgen_length = 0;
    _cgen_length += 1;
    _cgen_length += 2;
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "enabled: ";
    _cgen_result += "0x" + this.Enabled.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "universe: ";
    _cgen_result += "0x" + this.Universe.ToString("x4");
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Tagged message: a configuration type value is written first, followed by a payload whose shape
/// depends on that type.
/// </summary>
public  class ArtNetConfigMessage : SerializableBase {

  private EnumCodec.TArtNetConfigurationType _configType;
  /// <summary>
  /// Held through the interface so different payload record types can be stored; null means no
  /// payload bytes are written or counted.
  /// </summary>
  private IRecordCodec _payload;
  public  EnumCodec.TArtNetConfigurationType ConfigType { get { return _configType; } set { _configType = value; } }
  public  IRecordCodec Payload { get { return _payload; } set { _payload = value; } }
  /// <summary>
  /// Returns null whenever Payload is null or is not a DmxUniverseConfig, so callers must
  /// null-check before use.
  /// </summary>
  public DmxUniverseConfig ArtDmxPayload { get { return this.Payload as DmxUniverseConfig; } }
  public ArtNetConfigMessage () {
  }

  public ArtNetConfigMessage (
    EnumCodec.TArtNetConfigurationType configType,
    IRecordCodec payload
    )
  {
    _configType = configType;
    _payload = payload;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// Writes the tag and then whatever payload object is set; it does not check that the payload's
  /// type matches ConfigType, so the caller must keep them consistent for deserialize to read it
  /// back.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteTArtNetConfigurationType(_cgen_dest, _cgen_offset, this.ConfigType);
    // A null payload contributes no bytes, matching the zero added by serialLength.
    if (this.Payload != null) _cgen_offset = this.Payload.Serialize(_cgen_dest, _cgen_offset);
    return _cgen_offset;

  }

  public static ArtNetConfigMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static ArtNetConfigMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    ArtNetConfigMessage _cgen_tmp = new ArtNetConfigMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  /// <summary>
  /// The tag read first picks how many further bytes are consumed; only the artdmx tag reads a
  /// payload.
  /// </summary>
  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadTArtNetConfigurationType(_cgen_src, _cgen_offset, out this._configType);
    switch (this.ConfigType) {
      // For any other tag nothing follows the tag and Payload is left unchanged: null on a fresh
      // instance, but a previous payload survives if deserialize is called again on a reused
      // instance.
      default: {
      break; }
      // Creates a new DmxUniverseConfig and reads its 3 bytes, so after this case ArtDmxPayload is
      // non-null.
      case EnumCodec.TArtNetConfigurationType.kArtNetConfig_artdmx: {
      this.Payload = new DmxUniverseConfig();
      _cgen_offset = this.Payload.Deserialize(_cgen_src, _cgen_offset);
      break; }
    }
    return _cgen_offset;

  }

  /// <summary>
  /// Example: an artdmx tag with a DmxUniverseConfig payload gives the tag size plus 3; with no
  /// payload, just the tag size.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += EnumCodec.TArtNetConfigurationTypeSize(this.ConfigType);
    // Mirrors the null check in serialize so the computed length matches the bytes actually
    // written.
    _cgen_length += this.Payload != null ? this.Payload.SerialLength() : 0;
    return _cgen_length;

  }

  /// <summary>
  /// Prints the enum by its name via string concatenation and writes "null" when there is no
  /// payload.
  /// </summary>
  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "configType: ";
    _cgen_result += this.ConfigType;
    _cgen_result += ", ";
    _cgen_result += "art_net_payload: ";
    _cgen_result += this.Payload != null ? this.Payload.ToString() : "null";
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Carries one termination option enum, encoded and sized entirely by EnumCodec.
/// </summary>
public  class DmxTerminationOptionsMessage : SerializableBase {

  private EnumCodec.TDMXTerminationOptions _options;
  public  EnumCodec.TDMXTerminationOptions Options { get { return _options; } set { _options = value; } }

  public DmxTerminationOptionsMessage () {
  }

  public DmxTerminationOptionsMessage (
    EnumCodec.TDMXTerminationOptions options
    )
  {
    _options = options;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteDmxTerminationOptions(_cgen_dest, _cgen_offset, this.Options);
    return _cgen_offset;

  }

  public static DmxTerminationOptionsMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static DmxTerminationOptionsMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    DmxTerminationOptionsMessage _cgen_tmp = new DmxTerminationOptionsMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadDmxTerminationOptions(_cgen_src, _cgen_offset, out this._options);
    return _cgen_offset;

  }

  /// <summary>
  /// Size is asked of EnumCodec for the current value, so it stays right if the enum's encoding
  /// width changes.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += EnumCodec.SizeOfDmxTerminationOptions(this.Options);
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "options: ";
    _cgen_result += this.Options;
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Options enum followed by state enum; both read and write in that order and sizes come from
/// EnumCodec per value.
/// </summary>
public  class DmxTerminationStateMessage : SerializableBase {

  private EnumCodec.TDMXTerminationOptions _options;
  private EnumCodec.TDMXTerminationState _state;
  public  EnumCodec.TDMXTerminationOptions Options { get { return _options; } set { _options = value; } }
  public  EnumCodec.TDMXTerminationState State { get { return _state; } set { _state = value; } }

  public DmxTerminationStateMessage () {
  }

  public DmxTerminationStateMessage (
    EnumCodec.TDMXTerminationOptions options,
    EnumCodec.TDMXTerminationState state
    )
  {
    _options = options;
    _state = state;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// The state is written right after the options, at the offset the options encoding returned.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteDmxTerminationOptions(_cgen_dest, _cgen_offset, this.Options);
    _cgen_offset = EnumCodec.WriteDmxTerminationState(_cgen_dest, _cgen_offset, this.State);
    return _cgen_offset;

  }

  public static DmxTerminationStateMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static DmxTerminationStateMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    DmxTerminationStateMessage _cgen_tmp = new DmxTerminationStateMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadDmxTerminationOptions(_cgen_src, _cgen_offset, out this._options);
    _cgen_offset = EnumCodec.ReadDmxTerminationState(_cgen_src, _cgen_offset, out this._state);
    return _cgen_offset;

  }

  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += EnumCodec.SizeOfDmxTerminationOptions(this.Options);
    _cgen_length += EnumCodec.SizeOfDmxTerminationState(this.State);
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "options: ";
    _cgen_result += this.Options;
    _cgen_result += ", ";
    _cgen_result += "state: ";
    _cgen_result += this.State;
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Fixed 16-byte layout of four uint fields written in declaration order; the flag-like fields are
/// full 32-bit values, not single bytes.
/// </summary>
public  class OblaniaConfigMessage : SerializableBase {

  private uint _currentChannelCount;
  private uint _alwaysApplyEnabled;
  private uint _useV2;
  private uint _maxFragmentedPacketSize;
  public  uint CurrentChannelCount { get { return _currentChannelCount; } set { _currentChannelCount = value; } }
  public  uint AlwaysApplyEnabled { get { return _alwaysApplyEnabled; } set { _alwaysApplyEnabled = value; } }
  public  uint UseV2 { get { return _useV2; } set { _useV2 = value; } }
  public  uint MaxFragmentedPacketSize { get { return _maxFragmentedPacketSize; } set { _maxFragmentedPacketSize = value; } }

  public OblaniaConfigMessage () {
  }

  public OblaniaConfigMessage (
    uint currentChannelCount,
    uint alwaysApplyEnabled,
    uint useV2,
    uint maxFragmentedPacketSize
    )
  {
    _currentChannelCount = currentChannelCount;
    _alwaysApplyEnabled = alwaysApplyEnabled;
    _useV2 = useV2;
    _maxFragmentedPacketSize = maxFragmentedPacketSize;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.CurrentChannelCount);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.AlwaysApplyEnabled);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.UseV2);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.MaxFragmentedPacketSize);
    return _cgen_offset;

  }

  public static OblaniaConfigMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static OblaniaConfigMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    OblaniaConfigMessage _cgen_tmp = new OblaniaConfigMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._currentChannelCount);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._alwaysApplyEnabled);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._useV2);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._maxFragmentedPacketSize);
    return _cgen_offset;

  }

  /// <summary>
  /// Four uint fields at 4 bytes each give 16; the count is constant because no field varies in
  /// size.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += 4;
    _cgen_length += 4;
    _cgen_length += 4;
    _cgen_length += 4;
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "currentOblaniaChannelCount: ";
    // x8 pads to eight hex digits, e.g. 5 prints as 0x00000005.
    _cgen_result += "0x" + this.CurrentChannelCount.ToString("x8");
    _cgen_result += ", ";
    _cgen_result += "alwaysApplyEnabled: ";
    _cgen_result += "0x" + this.AlwaysApplyEnabled.ToString("x8");
    _cgen_result += ", ";
    _cgen_result += "useV2: ";
    _cgen_result += "0x" + this.UseV2.ToString("x8");
    _cgen_result += ", ";
    _cgen_result += "maxFragmentedPacketSize: ";
    _cgen_result += "0x" + this.MaxFragmentedPacketSize.ToString("x8");
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Fixed 5-byte layout: one enable byte followed by a 4-byte count.
/// </summary>
public  class BcastAckMessage : SerializableBase {

  private byte _enable;
  private uint _bcastAckCount;
  public  byte Enable { get { return _enable; } set { _enable = value; } }
  public  uint BcastAckCount { get { return _bcastAckCount; } set { _bcastAckCount = value; } }

  public BcastAckMessage () {
  }

  public BcastAckMessage (
    byte enable,
    uint bcastAckCount
    )
  {
    _enable = enable;
    _bcastAckCount = bcastAckCount;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Enable);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.BcastAckCount);
    return _cgen_offset;

  }

  public static BcastAckMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static BcastAckMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    BcastAckMessage _cgen_tmp = new BcastAckMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._enable);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._bcastAckCount);
    return _cgen_offset;

  }

  /// <summary>
  /// 1 byte for Enable plus 4 for the uint count gives 5.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += 1;
    _cgen_length += 4;
    return _cgen_length;

  }

  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "enable: ";
    _cgen_result += "0x" + this.Enable.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "bcastAckCount: ";
    _cgen_result += "0x" + this.BcastAckCount.ToString("x8");
    _cgen_result += "}\n";
    return _cgen_result;

  }

}


/// <summary>
/// Fixed 52-byte layout: packet number byte, total packets byte, then exactly 50 buffer bytes.
/// </summary>
public  class DmxPacketMessage : SerializableBase {

  /// <summary>
  /// Fixed payload size per message; the buffer is always sent in full with no length field, so
  /// unused tail bytes go on the wire too.
  /// </summary>
  public const uint BufferLength = 50;

  private byte _packetNumber;
  private byte _totalPackets;
  private byte[] _dmxBuffer;
  public  byte PacketNumber { get { return _packetNumber; } set { _packetNumber = value; } }
  public  byte TotalPackets { get { return _totalPackets; } set { _totalPackets = value; } }
  public  byte[] DmxBuffer { get { return _dmxBuffer; } set { _dmxBuffer = value; } }

  /// <summary>
  /// Allocates the 50-byte buffer so deserialize can fill it in place.
  /// </summary>
  public DmxPacketMessage () {
    _dmxBuffer = new byte[DmxPacketMessage.BufferLength];
  }

  public DmxPacketMessage (
    byte packetNumber,
    byte totalPackets,
    byte[] dmxBuffer
    )
  {
    _packetNumber = packetNumber;
    _totalPackets = totalPackets;
    _dmxBuffer = dmxBuffer;

  }

  public byte[] ToBytes () {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize(_cgen_bytes, 0);
    return _cgen_bytes;
  }

  /// <summary>
  /// The packet number and total are written as given; nothing here checks that the number is below
  /// the total or that DmxBuffer has at least 50 elements.
  /// </summary>
  public int serialize (byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.PacketNumber);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.TotalPackets);
    for (int i1 = 0; i1 < DmxPacketMessage.BufferLength; i1++) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DmxBuffer[i1]);
    }
    return _cgen_offset;

  }

  public static DmxPacketMessage FromBytes (byte[] _cgen_bytes) {
    return FromBytesAt(_cgen_bytes, 0);
  }

  public static DmxPacketMessage FromBytesAt (byte[] _cgen_buf, int _cgen_offset) {
    DmxPacketMessage _cgen_tmp = new DmxPacketMessage();
    _cgen_tmp.deserialize(_cgen_buf, _cgen_offset);
    return _cgen_tmp;
  }

  /// <summary>
  /// Reads the two header bytes, then exactly 50 buffer bytes into the existing array, whatever
  /// TotalPackets says.
  /// </summary>
  public int deserialize (byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._packetNumber);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._totalPackets);
    for (int i1 = 0; i1 < DmxPacketMessage.BufferLength; i1++) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this._dmxBuffer[i1]);
    }
    return _cgen_offset;

  }

  /// <summary>
  /// 1 + 1 + 50 * 1 gives 52 bytes.
  /// </summary>
  public int serialLength () {
    int _cgen_length = 0;
    _cgen_length += 1;
    _cgen_length += 1;
    _cgen_length += (int)DmxPacketMessage.BufferLength * 1;
    return _cgen_length;

  }

  /// <summary>
  /// Prints every one of the 50 buffer bytes in hex, including unused trailing zeros.
  /// </summary>
  public override string ToString () {
    var _cgen_result = "" + "{" ;
    _cgen_result += "packetNumber: ";
    _cgen_result += "0x" + this.PacketNumber.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "totalPackets: ";
    _cgen_result += "0x" + this.TotalPackets.ToString("x2");
    _cgen_result += ", ";
    _cgen_result += "dmxBuffer: "; {
      var _cgen_sep = "[";
      for (int _cgen_index = 0; _cgen_index < DmxPacketMessage.BufferLength; _cgen_index++) {
        _cgen_result += _cgen_sep;
        _cgen_result += "0x" + this.DmxBuffer[_cgen_index].ToString("x2");
        _cgen_sep = ", ";
      }
      _cgen_result += "]";
    }
    _cgen_result += "}\n";
    return _cgen_result;

  }

}
