/// <summary>
/// Wraps one peripheral state value as a message. Its bytes are written, read and sized entirely by
/// EnumCodec's peripheral state helpers, so its length is whatever GetPeripheralStateSize reports
/// for the current State. FromBytesAt builds a blank instance and lets deserialize set state.
/// </summary>
public class PeripheralStateMessage : SerializableBase {
  private EnumCodec.OblaniaPeripheralState state;
  public EnumCodec.OblaniaPeripheralState State {
    get {
      return state;
    } set {
      state = value;
    }
  }
  public PeripheralStateMessage() {
  }
  public PeripheralStateMessage(EnumCodec.OblaniaPeripheralState state) {
    this.state = state;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WritePeripheralState(_cgen_dest, _cgen_offset, State);
    return _cgen_offset;
  }
  public static PeripheralStateMessage FromBytes(byte[] bytes) {
    return PeripheralStateMessage.FromBytesAt(bytes, 0);
  }
  public static PeripheralStateMessage FromBytesAt(byte[] bytes, int offset) {
    PeripheralStateMessage _cgen_obj = new PeripheralStateMessage();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadPeripheralState(_cgen_src, _cgen_offset, out state);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count += EnumCodec.GetPeripheralStateSize(State);
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    // The printed label is status, not state, and the value itself is added to the text through
    // its ToString.
    _cgen_string += "status: ";
    _cgen_string += State;
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
