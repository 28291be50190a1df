/// <summary>
/// Wraps one routing method value as a message; writing, reading and sizing are all done by
/// EnumCodec's routing method helpers. Its byte length is whatever GetZigbeeRoutingMethodSize
/// returns for the current Method. ToByteArray fills a buffer of that length from offset 0, and
/// FromBytesAt sets method on a blank instance through deserialize.
/// </summary>
public class RoutingMethodMessage : SerializableBase {
  private EnumCodec.ZigbeeRoutingMethod method;
  public EnumCodec.ZigbeeRoutingMethod Method {
    get {
      return method;
    } set {
      method = value;
    }
  }
  public RoutingMethodMessage() {
  }
  public RoutingMethodMessage(EnumCodec.ZigbeeRoutingMethod method) {
    this.method = method;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteZigbeeRoutingMethod(_cgen_dest, _cgen_offset, Method);
    return _cgen_offset;
  }
  public static RoutingMethodMessage FromBytes(byte[] bytes) {
    return RoutingMethodMessage.FromBytesAt(bytes, 0);
  }
  public static RoutingMethodMessage FromBytesAt(byte[] bytes, int offset) {
    RoutingMethodMessage _cgen_obj = new RoutingMethodMessage();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    // Writes straight into the backing field with out, since C# does not allow a property to be
    // passed as an out argument.
    _cgen_offset = EnumCodec.ReadZigbeeRoutingMethod(_cgen_src, _cgen_offset, out method);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count += EnumCodec.GetZigbeeRoutingMethodSize(Method);
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "method: ";
    _cgen_string += Method;
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
