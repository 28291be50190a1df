/// <summary>
/// Encodes a request as an opcode followed by an argument block chosen by that opcode. Start
/// carries a ScheduledRequest, GetError carries an IndexHolder, and any other opcode carries
/// nothing after the opcode. serialize, deserialize, serialLength and ToString each switch on
/// Opcode the same way, so all four must change together when an opcode gains or loses arguments.
/// Deserializing reads the opcode first and then fills the matching argument object in place.
/// </summary>
public class PublishingPropagatorRequest : SerializableBase {
  private EnumCodec.PublishingPropagatorOpcode opcode;
  private ScheduledRequest startArgs;
  private IndexHolder getErrorArgs;
  public EnumCodec.PublishingPropagatorOpcode Opcode {
    get {
      return opcode;
    } set {
      opcode = value;
    }
  }
  public ScheduledRequest StartArgs {
    get {
      return startArgs;
    } set {
      startArgs = value;
    }
  }
  public IndexHolder GetErrorArgs {
    get {
      return getErrorArgs;
    } set {
      getErrorArgs = value;
    }
  }
  /// <summary>
  /// Both argument objects exist here so that deserialize can fill whichever one the incoming
  /// opcode selects.
  /// </summary>
  public PublishingPropagatorRequest() {
    this.startArgs = new ScheduledRequest();
    this.getErrorArgs = new IndexHolder();
  }
  /// <summary>
  /// Sets only StartArgs and leaves GetErrorArgs unset, so the opcode passed should be Start; the
  /// byte methods and ToString touch only the argument object that Opcode selects.
  /// </summary>
  public PublishingPropagatorRequest(EnumCodec.PublishingPropagatorOpcode opcode, ScheduledRequest startArgs) {
    this.opcode = opcode;
    this.startArgs = startArgs;
  }
  /// <summary>
  /// Works like the previous constructor, but sets only GetErrorArgs, so pair it with the GetError
  /// opcode.
  /// </summary>
  public PublishingPropagatorRequest(EnumCodec.PublishingPropagatorOpcode opcode, IndexHolder getErrorArgs) {
    this.opcode = opcode;
    this.getErrorArgs = getErrorArgs;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WritePublishingPropagatorOpcode(_cgen_dest, _cgen_offset, Opcode);
    switch (Opcode) {
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
        _cgen_offset = StartArgs.serialize(_cgen_dest, _cgen_offset);
        break;
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
        _cgen_offset = GetErrorArgs.serialize(_cgen_dest, _cgen_offset);
        break;
    }
    return _cgen_offset;
  }
  public static PublishingPropagatorRequest FromBytes(byte[] bytes) {
    return PublishingPropagatorRequest.FromBytesAt(bytes, 0);
  }
  public static PublishingPropagatorRequest FromBytesAt(byte[] bytes, int offset) {
    PublishingPropagatorRequest _cgen_obj = new PublishingPropagatorRequest();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadPublishingPropagatorOpcode(_cgen_src, _cgen_offset, out opcode);
    // The switch uses the opcode just read, so the field must be set before the argument block is
    // decoded.
    switch (Opcode) {
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
        _cgen_offset = StartArgs.deserialize(_cgen_src, _cgen_offset);
        break;
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
        _cgen_offset = GetErrorArgs.deserialize(_cgen_src, _cgen_offset);
        break;
    }
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count += EnumCodec.GetPublishingPropagatorOpcodeSize(Opcode);
    switch (Opcode) {
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
        _cgen_count += StartArgs.serialLength();
        break;
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
        _cgen_count += GetErrorArgs.serialLength();
        break;
    }
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "opcode: ";
    _cgen_string += Opcode;
    _cgen_string += ", ";
    // For an opcode with no arguments, the output is the opcode name followed by a comma, a space,
    // the closing brace and a newline.
    switch (Opcode) {
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
        _cgen_string += "startArgs: ";
        _cgen_string += StartArgs.ToString();
        break;
      case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
        _cgen_string += "getErrorArgs: ";
        _cgen_string += GetErrorArgs.ToString();
        break;
    }
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
