/// <summary>
/// Encodes a reset counter byte followed by an InterfaceAddress for the second hop. The address is
/// handled through its own SerializeInto, ReadFrom and GetSize calls, which take and return the
/// running offset like the other steps. The layout is therefore one byte followed by the address.
/// serialLength adds one to the address size, so ToByteArray allocates exactly what serialize
/// writes.
/// </summary>
public class RouteRecoveryReport : SerializableBase {
  private byte resetCounter;
  private InterfaceAddress secondHop;
  public byte ResetCounter {
    get {
      return resetCounter;
    } set {
      resetCounter = value;
    }
  }
  public InterfaceAddress SecondHop {
    get {
      return secondHop;
    } set {
      secondHop = value;
    }
  }
  /// <summary>
  /// The address is created up front because deserialize fills SecondHop in place through ReadFrom
  /// rather than assigning a new one.
  /// </summary>
  public RouteRecoveryReport() {
    this.secondHop = new InterfaceAddress();
  }
  public RouteRecoveryReport(byte resetCounter, InterfaceAddress secondHop) {
    this.resetCounter = resetCounter;
    this.secondHop = secondHop;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ResetCounter);
    _cgen_offset = SecondHop.SerializeInto(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static RouteRecoveryReport FromBytes(byte[] bytes) {
    return RouteRecoveryReport.FromBytesAt(bytes, 0);
  }
  public static RouteRecoveryReport FromBytesAt(byte[] bytes, int offset) {
    RouteRecoveryReport _cgen_obj = new RouteRecoveryReport();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out resetCounter);
    _cgen_offset = SecondHop.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    // An address of 8 bytes gives 9 in all, with the address starting at offset 1.
    _cgen_count++;
    _cgen_count += SecondHop.GetSize();
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "resetCounter: ";
    _cgen_string += "0x" + ResetCounter.ToString("x2");
    _cgen_string += ", ";
    _cgen_string += "secondHop: ";
    _cgen_string += SecondHop.ToString();
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
