/// <summary>
/// Defines how auxiliary board command messages are laid out as bytes. Each class has the same four
/// operations: serialLength sizes the encoding, serialize writes the fields in order and returns
/// the next offset, deserialize reads them back in that same order, and ToBytes/FromBytes wrap
/// these at offset 0. The small payload types (a test-mode status and two single-byte messages)
/// nest inside AuxBoardCommand, whose opcode selects at most one of them. AuxBoardCommand in turn
/// nests inside AuxBoardCommandMessage, whose command type selects either an I2C message or an
/// AuxBoardCommand. Encoding and decoding must walk the fields in identical order, and serialLength
/// must agree with serialize, because ToBytes allocates exactly that many bytes before writing.
/// </summary>
public class TestModeToken : SerializableBase {
private EnumCodec.TFactoryTestModeStatus  _token;
public EnumCodec.TFactoryTestModeStatus Status {
  get {
    return _token;
  }
  set {
    _token = value;
  }
}

    

  public TestModeToken() {
}

public TestModeToken(EnumCodec.TFactoryTestModeStatus token) {
  _token = token;
}

/// <summary>
/// Sizes the buffer with serialLength and fills it from offset 0; if serialLength and serialize
/// ever disagree, the write either runs past the array or leaves trailing zero bytes.
/// </summary>
public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

/// <summary>
/// Writes the status through EnumCodec at the given offset and returns the offset just past it, so
/// a containing message can write its next field from the returned value.
/// </summary>
public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = EnumCodec.WriteFactoryTestModeStatus(_cgen_dest, _cgen_offset, _token);
  return _cgen_offset;
}

public static TestModeToken FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

/// <summary>
/// Builds an empty token and fills it from the given offset. The end offset that deserialize
/// returns is dropped here, so a caller that needs to know how many bytes were consumed must call
/// deserialize directly.
/// </summary>
public static TestModeToken FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  TestModeToken newObj = new TestModeToken();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = EnumCodec.ReadFactoryTestModeStatus(_cgen_src, _cgen_offset, out _token);
  return _cgen_offset;
}

/// <summary>
/// The size is asked of EnumCodec for the current status value rather than assumed fixed, so it can
/// follow whatever EnumCodec.WriteFactoryTestModeStatus writes.
/// </summary>
public int serialLength() {
  int length = 0;
  length += EnumCodec.SizeOfFactoryTestModeStatus(_token);
  return length;
}

/// <summary>
/// Produces text like {token: X} followed by a newline; that trailing newline also appears inside
/// any container that embeds this text.
/// </summary>
public override string ToString() {
  string s = "{";
  s += "token: ";
  s += _token.ToString();
  s += "}\n";
  return s;
}
}

/// <summary>
/// Carries one raw byte that travels with the disableHeartbeat opcode in AuxBoardCommand; the byte
/// is passed through unchanged, with no check on its value.
/// </summary>
public class DisableHeartbeatMessage : SerializableBase {
private byte  _disable;
public byte Disable {
  get {
    return _disable;
  }
  set {
    _disable = value;
  }
}

    

  public DisableHeartbeatMessage() {
}

public DisableHeartbeatMessage(byte disable) {
  _disable = disable;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _disable);
  return _cgen_offset;
}

public static DisableHeartbeatMessage FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static DisableHeartbeatMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  DisableHeartbeatMessage newObj = new DisableHeartbeatMessage();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _disable);
  return _cgen_offset;
}

/// <summary>
/// Always one byte, whatever the value, so ToBytes returns a one-element array.
/// </summary>
public int serialLength() {
  int length = 0;
  length += sizeof(byte);
  return length;
}

public override string ToString() {
  string s = "{";
  s += "disable: ";
  // Formats as two lowercase hex digits, e.g. 5 prints as 0x05 and 255 as 0xff.
  s += "0x" + _disable.ToString("x2");
  s += "}\n";
  return s;
}
}

/// <summary>
/// Same one-byte layout as DisableHeartbeatMessage; AuxBoardCommand uses it as the payload of
/// heartbeatStateQueryResponse.
/// </summary>
public class HeartbeatStateMessage : SerializableBase {
private byte  _state;
public byte State {
  get {
    return _state;
  }
  set {
    _state = value;
  }
}

    

  public HeartbeatStateMessage() {
}

public HeartbeatStateMessage(byte state) {
  _state = state;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _state);
  return _cgen_offset;
}

public static HeartbeatStateMessage FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static HeartbeatStateMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  HeartbeatStateMessage newObj = new HeartbeatStateMessage();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _state);
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += sizeof(byte);
  return length;
}

public override string ToString() {
  string s = "{";
  s += "state: ";
  s += "0x" + _state.ToString("x2");
  s += "}\n";
  return s;
}
}

/// <summary>
/// Acts as a tagged union: the opcode is encoded first and decides which single payload field, if
/// any, follows it; the other payload fields are neither written nor read.
/// </summary>
public class AuxBoardCommand : SerializableBase {
private EnumCodec.TAuxBoardCommandOpcode  _opcode;
/// <summary>
/// Sent and received under the getFWUpdateTokenResponse opcode and exposed as
/// FwUpdateTokenResponse.
/// </summary>
private AuxBoardFWUpdateHeader  _getFWUpdateToken;
/// <summary>
/// The two TestModeToken fields are kept apart: this one travels with setN2TestModeToken, the next
/// one with getN2TestModeTokenResponse.
/// </summary>
private TestModeToken  _setN2TestModeToken;
private TestModeToken  _getN2TestModeTokenResponse;
private DisableHeartbeatMessage  _disableHeartbeat;
private HeartbeatStateMessage  _heartbeatStateQueryResponse;
public EnumCodec.TAuxBoardCommandOpcode Opcode {
  get {
    return _opcode;
  }
  set {
    _opcode = value;
  }
}

public AuxBoardFWUpdateHeader FwUpdateTokenResponse {
  get {
    return _getFWUpdateToken;
  }
  set {
    _getFWUpdateToken = value;
  }
}

public TestModeToken SetTestModeToken {
  get {
    return _setN2TestModeToken;
  }
  set {
    _setN2TestModeToken = value;
  }
}

public TestModeToken TestModeTokenResponse {
  get {
    return _getN2TestModeTokenResponse;
  }
  set {
    _getN2TestModeTokenResponse = value;
  }
}

public DisableHeartbeatMessage DisableHeartbeat {
  get {
    return _disableHeartbeat;
  }
  set {
    _disableHeartbeat = value;
  }
}

public HeartbeatStateMessage HeartbeatState {
  get {
    return _heartbeatStateQueryResponse;
  }
  set {
    _heartbeatStateQueryResponse = value;
  }
}

    

  /// <summary>
  /// Allocates every payload so that deserialize can fill whichever one the decoded opcode selects;
  /// FromBytesAt depends on this because it always starts from this constructor.
  /// </summary>
  public AuxBoardCommand() {
  _getFWUpdateToken = new AuxBoardFWUpdateHeader();
  _setN2TestModeToken = new TestModeToken();
  _getN2TestModeTokenResponse = new TestModeToken();
  _disableHeartbeat = new DisableHeartbeatMessage();
  _heartbeatStateQueryResponse = new HeartbeatStateMessage();
}
/// <summary>
/// Each payload constructor sets only its own payload and leaves the others null. The opcode passed
/// must therefore select this payload, or serialize, serialLength and ToString dereference a null
/// field and throw NullReferenceException.
/// </summary>
public AuxBoardCommand(EnumCodec.TAuxBoardCommandOpcode opcode, AuxBoardFWUpdateHeader getFWUpdateToken) {
  _opcode = opcode;
  _getFWUpdateToken = getFWUpdateToken;
}

/// <summary>
/// A TestModeToken given here fills only the set-token slot, so this overload fits
/// setN2TestModeToken. A response token needs the default constructor plus the
/// TestModeTokenResponse setter.
/// </summary>
public AuxBoardCommand(EnumCodec.TAuxBoardCommandOpcode opcode, TestModeToken setN2TestModeToken) {
  _opcode = opcode;
  _setN2TestModeToken = setN2TestModeToken;
}

public AuxBoardCommand(EnumCodec.TAuxBoardCommandOpcode opcode, DisableHeartbeatMessage disableHeartbeat) {
  _opcode = opcode;
  _disableHeartbeat = disableHeartbeat;
}

public AuxBoardCommand(EnumCodec.TAuxBoardCommandOpcode opcode, HeartbeatStateMessage heartbeatStateQueryResponse) {
  _opcode = opcode;
  _heartbeatStateQueryResponse = heartbeatStateQueryResponse;
}


public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = EnumCodec.WriteAuxBoardCommandOpcode(_cgen_dest, _cgen_offset, _opcode);
  // The payload chosen per opcode here must stay in step with deserialize and serialLength. An
  // opcode value that matches no case writes nothing after the opcode.
  switch (_opcode) {
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse:
      _cgen_offset = _getFWUpdateToken.serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken:
      _cgen_offset = _setN2TestModeToken.serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse:
      _cgen_offset = _getN2TestModeTokenResponse.serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat:
      _cgen_offset = _disableHeartbeat.serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse:
      _cgen_offset = _heartbeatStateQueryResponse.serialize(_cgen_dest, _cgen_offset);
      break;
    // These three opcodes carry no body: their encoding is the opcode alone.
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken:
      break;
  }
  return _cgen_offset;
}

public static AuxBoardCommand FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static AuxBoardCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  AuxBoardCommand newObj = new AuxBoardCommand();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  // The opcode is read before the switch because it decides which payload, if any, the following
  // bytes belong to. Payload fields that are not selected keep whatever they held before.
  _cgen_offset = EnumCodec.ReadAuxBoardCommandOpcode(_cgen_src, _cgen_offset, out _opcode);
  switch (_opcode) {
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse:
      _cgen_offset = _getFWUpdateToken.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken:
      _cgen_offset = _setN2TestModeToken.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse:
      _cgen_offset = _getN2TestModeTokenResponse.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat:
      _cgen_offset = _disableHeartbeat.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse:
      _cgen_offset = _heartbeatStateQueryResponse.deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken:
      break;
  }
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += EnumCodec.SizeOfAuxBoardCommandOpcode(_opcode);
  // Mirrors serialize case for case; for example, a disableHeartbeat command is the opcode size
  // plus one byte, and a getFWUpdateToken command is the opcode size alone.
  switch (_opcode) {
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse:
      length += _getFWUpdateToken.serialLength();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken:
      length += _setN2TestModeToken.serialLength();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse:
      length += _getN2TestModeTokenResponse.serialLength();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat:
      length += _disableHeartbeat.serialLength();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse:
      length += _heartbeatStateQueryResponse.serialLength();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken:
      break;
  }
  return length;
}

public override string ToString() {
  string s = "{";
  s += "opcode: ";
  s += _opcode.ToString();
  s += ", ";
  // For an opcode with no payload the text ends in a dangling separator, e.g. {opcode: X, } plus a
  // newline. Payload text keeps its own newline, so nested output spans several lines.
  switch (_opcode) {
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse:
      s += "getFWUpdateTokenResponse: ";
      s += _getFWUpdateToken.ToString();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken:
      s += "setN2TestModeToken: ";
      s += _setN2TestModeToken.ToString();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse:
      s += "getN2TestModeTokenResponse: ";
      s += _getN2TestModeTokenResponse.ToString();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat:
      s += "disableHeartbeat: ";
      s += _disableHeartbeat.ToString();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse:
      s += "heartbeatState: ";
      s += _heartbeatStateQueryResponse.ToString();
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken:
      break;
    case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken:
      break;
  }
  s += "}\n";
  return s;
}
}

/// <summary>
/// Outer envelope: a status and a command type are always encoded, in that order, and the type then
/// selects either an I2C message or an AuxBoardCommand as the body.
/// </summary>
public class AuxBoardCommandMessage : SerializableBase {
private EnumCodec.TAuxBoardCommandStatus  _status;
private EnumCodec.TAuxBoardCommandType  _messageType;
/// <summary>
/// AuxBoardI2CMessage is driven through its capitalised Serialize, Deserialize and SerialLength,
/// unlike the lowercase methods of the other types here.
/// </summary>
private AuxBoardI2CMessage        _i2cMessage;
private AuxBoardCommand      _n2Message;
public EnumCodec.TAuxBoardCommandStatus Status {
  get {
    return _status;
  }
  set {
    _status = value;
  }
}

public EnumCodec.TAuxBoardCommandType CommandType {
  get {
    return _messageType;
  }
  set {
    _messageType = value;
  }
}

public AuxBoardI2CMessage I2cMessage {
  get {
    return _i2cMessage;
  }
  set {
    _i2cMessage = value;
  }
}

public AuxBoardCommand N2Message {
  get {
    return _n2Message;
  }
  set {
    _n2Message = value;
  }
}

    

  /// <summary>
  /// Allocates both bodies so deserialize can fill whichever one the decoded type picks; the nested
  /// AuxBoardCommand in turn allocates all of its payloads.
  /// </summary>
  public AuxBoardCommandMessage() {
  _i2cMessage = new AuxBoardI2CMessage();
  _n2Message = new AuxBoardCommand();
}
/// <summary>
/// Only the given body is set and the other stays null, so messageType must select the I2C body
/// here and the n2 body in the next overload.
/// </summary>
public AuxBoardCommandMessage(EnumCodec.TAuxBoardCommandStatus status, EnumCodec.TAuxBoardCommandType messageType, AuxBoardI2CMessage i2cMessage) {
  _status = status;
  _messageType = messageType;
  _i2cMessage = i2cMessage;
}

public AuxBoardCommandMessage(EnumCodec.TAuxBoardCommandStatus status, EnumCodec.TAuxBoardCommandType messageType, AuxBoardCommand n2Message) {
  _status = status;
  _messageType = messageType;
  _n2Message = n2Message;
}


public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = EnumCodec.WriteAuxBoardCommandStatus(_cgen_dest, _cgen_offset, _status);
  _cgen_offset = EnumCodec.WriteAuxBoardCommandType(_cgen_dest, _cgen_offset, _messageType);
  // A type that matches neither case writes no body, leaving just the status and the type.
  switch (_messageType) {
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
      _cgen_offset = _i2cMessage.Serialize(_cgen_dest, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
      _cgen_offset = _n2Message.serialize(_cgen_dest, _cgen_offset);
      break;
  }
  return _cgen_offset;
}

public static AuxBoardCommandMessage FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static AuxBoardCommandMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  AuxBoardCommandMessage newObj = new AuxBoardCommandMessage();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

/// <summary>
/// Status and type are read in the same order serialize wrote them. A decoded type that matches
/// neither case leaves any body bytes unread, and the returned offset stops just past the type.
/// </summary>
public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = EnumCodec.ReadAuxBoardCommandStatus(_cgen_src, _cgen_offset, out _status);
  _cgen_offset = EnumCodec.ReadAuxBoardCommandType(_cgen_src, _cgen_offset, out _messageType);
  switch (_messageType) {
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
      _cgen_offset = _i2cMessage.Deserialize(_cgen_src, _cgen_offset);
      break;
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
      _cgen_offset = _n2Message.deserialize(_cgen_src, _cgen_offset);
      break;
  }
  return _cgen_offset;
}

/// <summary>
/// Example: an n2Message carrying a disableHeartbeat command sizes as status size + type size +
/// opcode size + 1.
/// </summary>
public int serialLength() {
  int length = 0;
  length += EnumCodec.SizeOfAuxBoardCommandStatus(_status);
  length += EnumCodec.SizeOfAuxBoardCommandType(_messageType);
  switch (_messageType) {
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
      length += _i2cMessage.SerialLength();
      break;
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
      length += _n2Message.serialLength();
      break;
  }
  return length;
}

public override string ToString() {
  string s = "{";
  s += "status: ";
  s += _status.ToString();
  s += ", ";
  s += "messageType: ";
  s += _messageType.ToString();
  s += ", ";
  switch (_messageType) {
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
      s += "i2cMessage: ";
      s += _i2cMessage.ToString();
      break;
    case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
      s += "n2Message: ";
      s += _n2Message.ToString();
      break;
  }
  s += "}\n";
  return s;
}
}
