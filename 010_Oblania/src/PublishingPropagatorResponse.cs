/// <summary>
/// Encodes a response as a status, then a response opcode, then a body picked by that opcode.
/// GetProgressResponse carries a ProgressReport and GetErrorResponse carries an IndexedPayload; any
/// other response opcode ends the message after the two enum fields. Status is written and read for
/// every opcode. serialize, deserialize, serialLength and ToString share the same two-way switch on
/// ResponseOpcode, so a new body type has to be added to all four. FromBytesAt starts from the
/// parameterless constructor, which prepares both body objects so either one can be filled.
/// </summary>
public class PublishingPropagatorResponse : SerializableBase {
  private EnumCodec.PublishingPropagatorStatus status;
  private EnumCodec.PublishingPropagatorResponseOpcode responseOpcode;
  private ProgressReport getProgressResponse;
  private IndexedPayload getErrorResponse;
  public EnumCodec.PublishingPropagatorStatus Status {
    get {
      return status;
    } set {
      status = value;
    }
  }
  public EnumCodec.PublishingPropagatorResponseOpcode ResponseOpcode {
    get {
      return responseOpcode;
    } set {
      responseOpcode = value;
    }
  }
  public ProgressReport GetProgressResponse {
    get {
      return getProgressResponse;
    } set {
      getProgressResponse = value;
    }
  }
  public IndexedPayload GetErrorResponse {
    get {
      return getErrorResponse;
    } set {
      getErrorResponse = value;
    }
  }
  public PublishingPropagatorResponse() {
    this.getProgressResponse = new ProgressReport();
    this.getErrorResponse = new IndexedPayload();
  }
  /// <summary>
  /// Leaves GetErrorResponse unset, so use it with the GetProgressResponse opcode; the byte methods
  /// and ToString reach only the body that ResponseOpcode names.
  /// </summary>
  public PublishingPropagatorResponse(EnumCodec.PublishingPropagatorStatus status, EnumCodec.PublishingPropagatorResponseOpcode responseOpcode, ProgressReport getProgressResponse) {
    this.status = status;
    this.responseOpcode = responseOpcode;
    this.getProgressResponse = getProgressResponse;
  }
  /// <summary>
  /// The counterpart that sets only GetErrorResponse, to go with the GetErrorResponse opcode.
  /// </summary>
  public PublishingPropagatorResponse(EnumCodec.PublishingPropagatorStatus status, EnumCodec.PublishingPropagatorResponseOpcode responseOpcode, IndexedPayload getErrorResponse) {
    this.status = status;
    this.responseOpcode = responseOpcode;
    this.getErrorResponse = getErrorResponse;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  /// <summary>
  /// Writes the status first, then the opcode, then the body, each call starting where the previous
  /// one ended.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WritePublishingPropagatorStatus(_cgen_dest, _cgen_offset, Status);
    _cgen_offset = EnumCodec.WritePublishingPropagatorResponseOpcode(_cgen_dest, _cgen_offset, ResponseOpcode);
    switch (ResponseOpcode) {
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
        _cgen_offset = GetProgressResponse.serialize(_cgen_dest, _cgen_offset);
        break;
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
        _cgen_offset = GetErrorResponse.serialize(_cgen_dest, _cgen_offset);
        break;
    }
    return _cgen_offset;
  }
  public static PublishingPropagatorResponse FromBytes(byte[] bytes) {
    return PublishingPropagatorResponse.FromBytesAt(bytes, 0);
  }
  public static PublishingPropagatorResponse FromBytesAt(byte[] bytes, int offset) {
    PublishingPropagatorResponse _cgen_obj = new PublishingPropagatorResponse();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadPublishingPropagatorStatus(_cgen_src, _cgen_offset, out status);
    // The opcode must be decoded before the switch, since it decides whether a body follows and
    // which one; the status before it never changes the layout.
    _cgen_offset = EnumCodec.ReadPublishingPropagatorResponseOpcode(_cgen_src, _cgen_offset, out responseOpcode);
    switch (ResponseOpcode) {
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
        _cgen_offset = GetProgressResponse.deserialize(_cgen_src, _cgen_offset);
        break;
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
        _cgen_offset = GetErrorResponse.deserialize(_cgen_src, _cgen_offset);
        break;
    }
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    // Both enum sizes are asked of EnumCodec using the current values. A progress body adds its
    // ProgressReport length (locator plus two), and an error body adds one byte plus the
    // ExecutionStatusReport's length.
    _cgen_count += EnumCodec.GetPublishingPropagatorStatusSize(Status);
    _cgen_count += EnumCodec.GetPublishingPropagatorResponseOpcodeSize(ResponseOpcode);
    switch (ResponseOpcode) {
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
        _cgen_count += GetProgressResponse.serialLength();
        break;
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
        _cgen_count += GetErrorResponse.serialLength();
        break;
    }
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "status: ";
    _cgen_string += Status;
    _cgen_string += ", ";
    _cgen_string += "opcode: ";
    _cgen_string += ResponseOpcode;
    _cgen_string += ", ";
    // Only the selected body is printed; for other opcodes the text stops after the opcode with a
    // trailing comma and space.
    switch (ResponseOpcode) {
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
        _cgen_string += "getProgressResponse: ";
        _cgen_string += GetProgressResponse.ToString();
        break;
      case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
        _cgen_string += "getErrorResponse: ";
        _cgen_string += GetErrorResponse.ToString();
        break;
    }
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
