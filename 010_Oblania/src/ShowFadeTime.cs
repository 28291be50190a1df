/// <summary>
/// Holds one 32-bit fade time in milliseconds and converts it to and from a fixed four-byte
/// encoding and a hex string.
/// </summary>
public class ShowFadeTime : SerializableBase {
  private uint _showFadeTimeMs;
  /// <summary>showFadeTimeMs</summary>
  public uint FadeTimeMs { get { return _showFadeTimeMs; } set { _showFadeTimeMs = value; } }

  /// <summary>
  /// The default leaves the fade time at 0, and FromBytes then overwrites it from the buffer.
  /// </summary>
  public ShowFadeTime() {
  }
  public ShowFadeTime(
    uint n_showFadeTimeMs) {
    _showFadeTimeMs = n_showFadeTimeMs;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, FadeTimeMs);
    return _cgen_offset;
  }
  public static ShowFadeTime FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ShowFadeTime FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ShowFadeTime self = new ShowFadeTime();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _showFadeTimeMs);
    return _cgen_offset;
  }
  /// <summary>
  /// Always four bytes, matching the single WriteUInt32 in serialize.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += 4;
    return ret;
  }
  /// <summary>
  /// The time prints as eight hex digits rather than decimal milliseconds, so 1500 ms shows as
  /// 0x000005dc.
  /// </summary>
  public override string ToString() {
    var ret = "{";
    ret += "showFadeTimeMs: ";
    ret += "0x" + FadeTimeMs.ToString("x8");
    ret += "}\n";
    return ret;
  }
}
