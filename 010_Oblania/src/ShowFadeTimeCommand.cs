/// <summary>
/// Pairs an EnumCodec.TShowFadeTimeCmd command with a 32-bit fade time in milliseconds. The command
/// is encoded first through EnumCodec, and the time follows it through PrimitiveCodec. deserialize
/// mirrors that order, reading the time at the offset returned by the command read.
/// </summary>
public class ShowFadeTimeCommand : SerializableBase {
  private EnumCodec.TShowFadeTimeCmd _command;
  /// <summary>command</summary>
  public EnumCodec.TShowFadeTimeCmd Command { get { return _command; } set { _command = value; } }
  private uint _showFadeTimeMs;
  /// <summary>showFadeTimeMs</summary>
  public uint FadeTimeMs { get { return _showFadeTimeMs; } set { _showFadeTimeMs = value; } }

  public ShowFadeTimeCommand() {
  }
  public ShowFadeTimeCommand(
    EnumCodec.TShowFadeTimeCmd n_command,
    uint n_showFadeTimeMs) {
    _command = n_command;
    _showFadeTimeMs = n_showFadeTimeMs;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteShowFadeTimeCmd(_cgen_dest, _cgen_offset, Command);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, FadeTimeMs);
    return _cgen_offset;
  }
  public static ShowFadeTimeCommand FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ShowFadeTimeCommand FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ShowFadeTimeCommand self = new ShowFadeTimeCommand();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadShowFadeTimeCmd(_cgen_src, _cgen_offset, out _command);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _showFadeTimeMs);
    return _cgen_offset;
  }
  /// <summary>
  /// The command's width is asked of EnumCodec for the current Command value, and the fade time
  /// always adds 4, so ToBytes allocates exactly what serialize writes.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += EnumCodec.SizeOfShowFadeTimeCmd(Command);
    ret += 4;
    return ret;
  }
  /// <summary>
  /// The command prints through its enum ToString and the time as eight hex digits, so 250 ms shows
  /// as 0x000000fa.
  /// </summary>
  public override string ToString() {
    var ret = "{";
    ret += "command: ";
    ret += Command.ToString();
    ret += ", ";
    ret += "showFadeTimeMs: ";
    ret += "0x" + FadeTimeMs.ToString("x8");
    ret += "}\n";
    return ret;
  }
}
