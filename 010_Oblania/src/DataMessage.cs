/// <summary>
/// Wraps a single LampTelemetry value as a message, handing all byte encoding, decoding and sizing
/// to that value's Write, ReadFrom and GetSize. The default constructor creates the LampTelemetry
/// so that FromBytes can decode into it in place.
/// </summary>
public class DataMessage : IRecordSerializer, SerializableBase {
  private LampTelemetry _data;
  /// <summary>data</summary>
  public LampTelemetry Data { get { return _data; } set { _data = value; } }

  public DataMessage() {
    _data = new LampTelemetry();
  }
  public DataMessage(
    LampTelemetry n_data) {
    _data = n_data;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = Data.Write(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static DataMessage FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static DataMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
    DataMessage self = new DataMessage();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = Data.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// The message adds no header or framing, so its size is exactly the telemetry's size.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += Data.GetSize();
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "data: ";
    ret += Data.ToString();
    ret += "}\n";
    return ret;
  }
}
