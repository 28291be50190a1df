/// <summary>
/// Wraps one GainSettings value as a message whose bytes, size and text all come from that value's
/// WriteTo, ReadFrom, GetSize and ToString, with nothing added around them.
/// </summary>
public class ScalarsMessage : SerializableBase {
  private GainSettings _scalars;
  /// <summary>scalars</summary>
  public GainSettings Scalars { get { return _scalars; } set { _scalars = value; } }

  /// <summary>
  /// Creating GainSettings here lets FromBytes decode into it, because deserialize calls ReadFrom
  /// on the existing object rather than replacing it.
  /// </summary>
  public ScalarsMessage() {
    _scalars = new GainSettings();
  }
  public ScalarsMessage(
    GainSettings n_scalars) {
    _scalars = n_scalars;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = Scalars.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static ScalarsMessage FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ScalarsMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ScalarsMessage self = new ScalarsMessage();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = Scalars.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  public int serialLength() {
    var ret = 0;
    ret += Scalars.GetSize();
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "scalars: ";
    ret += Scalars.ToString();
    ret += "}\n";
    return ret;
  }
}
