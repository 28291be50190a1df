/// <summary>
/// Carries one EnumCodec.TEmergencyCfg value and converts it to and from bytes solely through
/// EnumCodec's write, read and size helpers, adding no framing of its own.
/// </summary>
public class EmergencyConfigMessage : SerializableBase {
  private EnumCodec.TEmergencyCfg _cfg;
  /// <summary>cfg</summary>
  public EnumCodec.TEmergencyCfg Config { get { return _cfg; } set { _cfg = value; } }

  /// <summary>
  /// Leaves Config at the enum's default value; deserialize later assigns it through the out
  /// parameter.
  /// </summary>
  public EmergencyConfigMessage() {
  }
  public EmergencyConfigMessage(
    EnumCodec.TEmergencyCfg n_cfg) {
    _cfg = n_cfg;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteEmergencyCfg(_cgen_dest, _cgen_offset, Config);
    return _cgen_offset;
  }
  public static EmergencyConfigMessage FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static EmergencyConfigMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
    EmergencyConfigMessage self = new EmergencyConfigMessage();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadEmergencyCfg(_cgen_src, _cgen_offset, out _cfg);
    return _cgen_offset;
  }
  /// <summary>
  /// The size is asked of EnumCodec for the current Config value, so ToBytes allocates what
  /// WriteEmergencyCfg will write for that same value.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += EnumCodec.SizeOfEmergencyCfg(Config);
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "cfg: ";
    ret += Config.ToString();
    ret += "}\n";
    return ret;
  }
}
