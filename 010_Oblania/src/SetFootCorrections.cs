/// <summary>
/// Sends a one-byte set number followed by a PixelCoordinates block of foot corrections. The byte
/// is written with PrimitiveCodec, and the block writes itself at the next offset, so it starts one
/// byte into the message. deserialize reads back in the same order into the PixelCoordinates
/// created by the default constructor.
/// </summary>
public class SetFootCorrections : SerializableBase {
  /// <summary>
  /// The public property is ColorSet, but the label printed by ToString stays "set".
  /// </summary>
  private byte _set;
  /// <summary>set</summary>
  public byte ColorSet { get { return _set; } set { _set = value; } }
  private PixelCoordinates _foot_corrections;
  /// <summary>foot_corrections</summary>
  public PixelCoordinates FootCorrections { get { return _foot_corrections; } set { _foot_corrections = value; } }

  public SetFootCorrections() {
    _foot_corrections = new PixelCoordinates();
  }
  public SetFootCorrections(
    byte n_set,
    PixelCoordinates n_foot_corrections) {
    _set = n_set;
    _foot_corrections = n_foot_corrections;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ColorSet);
    _cgen_offset = FootCorrections.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static SetFootCorrections FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static SetFootCorrections FromBytes(byte[] _cgen_src, int _cgen_offset) {
    SetFootCorrections self = new SetFootCorrections();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _set);
    _cgen_offset = FootCorrections.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// One byte for the set number, plus whatever GetSize reports for the corrections block.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += 1;
    ret += FootCorrections.GetSize();
    return ret;
  }
  /// <summary>
  /// Prints the set number as two-digit hex, so 3 shows as 0x03, followed by the block's own text.
  /// </summary>
  public override string ToString() {
    var ret = "{";
    ret += "set: ";
    ret += "0x" + ColorSet.ToString("x2");
    ret += ", ";
    ret += "foot_corrections: ";
    ret += FootCorrections.ToString();
    ret += "}\n";
    return ret;
  }
}
