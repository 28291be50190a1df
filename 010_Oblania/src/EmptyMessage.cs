/// <summary>
/// Represents a message with no bytes on the wire. serialLength is zero, so ToByteArray returns an
/// empty array. serialize and deserialize hand back the offset they were given, so the message can
/// sit between other fields without moving the cursor. FromBytesAt runs deserialize on a new
/// instance, and ToString yields "{}\n".
/// </summary>
public class EmptyMessage : SerializableBase {
  private int quantity;
  public int Quantity {
    get {
      return quantity;
    } set {
      quantity = value;
    }
  }
  public EmptyMessage() {
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    return _cgen_offset;
  }
  public static EmptyMessage FromBytes(byte[] bytes) {
    return EmptyMessage.FromBytesAt(bytes, 0);
  }
  public static EmptyMessage FromBytesAt(byte[] bytes, int offset) {
    EmptyMessage _cgen_obj = new EmptyMessage();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
