/*
 * Holds a fixed set of five 16-bit readings and converts them to and from ten bytes and a hex
 * string. The count comes from MeasurementLength. The default constructor allocates that many
 * slots so that deserialize can fill them in place.
 */
namespace Oblania.Types;

public class Measurement : SerializableBase {
  public const uint MeasurementLength = 5;
  /// <summary>
  /// Expected to have at least five elements: serialize, deserialize and ToString index 0 through 4
  /// and throw on a shorter array, and any elements past index 4 are ignored.
  /// </summary>
  private ushort[] _measurement;
  /// <summary>measurement</summary>
  public ushort[] Measurements { get { return _measurement; } set { _measurement = value; } }

  public Measurement() {
    _measurement = new ushort[MeasurementLength];
  }
  public Measurement(
    ushort[] n_measurement) {
    _measurement = n_measurement;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    for (int _cgen_i = 0; _cgen_i < MeasurementLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Measurements[_cgen_i]);
    }

    return _cgen_offset;
  }
  public static Measurement FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static Measurement FromBytes(byte[] _cgen_src, int _cgen_offset) {
    Measurement self = new Measurement();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    for (int _cgen_i = 0; _cgen_i < MeasurementLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _measurement[_cgen_i]);
    }

    return _cgen_offset;
  }
  /// <summary>
  /// Five readings of two bytes each give 5 × 2 = 10.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += 10;
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "measurement: ";
    { string _cgen_sep = "[";
    for (int _cgen_i = 0; _cgen_i < 5; _cgen_i++) {
      ret += _cgen_sep;
      ret += "0x" + Measurements[_cgen_i].ToString("x4");
      _cgen_sep = ", "; }
    ret += "]"; }
    ret += "}\n";
    return ret;
  }
}
