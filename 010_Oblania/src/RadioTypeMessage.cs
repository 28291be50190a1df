/// <summary>
/// Wraps one radio hardware type as a message and leaves writing, reading and sizing to EnumCodec's
/// radio type helpers. Its byte length is therefore whatever GetRadioHardwareTypeSize returns for
/// the current RadioType. ToByteArray allocates that many bytes and writes from offset 0, and
/// FromBytesAt fills a blank instance from any offset.
/// </summary>
public class RadioTypeMessage : SerializableBase {
  private EnumCodec.RadioHardwareType radioType;
  public EnumCodec.RadioHardwareType RadioType {
    get {
      return radioType;
    } set {
      radioType = value;
    }
  }
  public RadioTypeMessage() {
  }
  public RadioTypeMessage(EnumCodec.RadioHardwareType radioType) {
    this.radioType = radioType;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteRadioHardwareType(_cgen_dest, _cgen_offset, RadioType);
    return _cgen_offset;
  }
  public static RadioTypeMessage FromBytes(byte[] bytes) {
    return RadioTypeMessage.FromBytesAt(bytes, 0);
  }
  public static RadioTypeMessage FromBytesAt(byte[] bytes, int offset) {
    RadioTypeMessage _cgen_obj = new RadioTypeMessage();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadRadioHardwareType(_cgen_src, _cgen_offset, out radioType);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count += EnumCodec.GetRadioHardwareTypeSize(RadioType);
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    // The printed label is type, not radioType, and the value is added to the text through its
    // ToString.
    _cgen_string += "type: ";
    _cgen_string += RadioType;
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
