/*
 * Models one protocol message as a kind byte followed by a payload chosen by that kind.
 * LP_NetworkJoinNotify carries one position byte, LP_SilenceNotifies carries a one-byte silence
 * option, and the other kinds carry nothing. WriteTo, ReadFrom, ByteLength and ToString all branch
 * on Kind with the same cases, so layout, size and text stay in step. ToBytes sizes its array with
 * ByteLength before writing, and FromBytes decodes from offset 0.
 */
namespace Oblania.Types;

public class ProtocolMessage {
  private MessageCodec2.LPMessage msg_;
  /// <summary>
  /// This is the backing store for Position. It is encoded or decoded only when Kind is
  /// LP_NetworkJoinNotify, and it keeps its value when Kind changes.
  /// </summary>
  private byte _union_;
  public MessageCodec2.LPMessage Kind {
    get {return msg_;}
    set {msg_ = value;}
  }
  public byte Position {
    get {return _union_;}
    set {_union_ = value;}
  }
  /// <summary>
  /// The payload is created up front so that ReadFrom can decode into it in place and WriteTo can
  /// encode it without the caller assigning one.
  /// </summary>
  private SilenceOptionPayload _union_1_= new SilenceOptionPayload();
  public SilenceOptionPayload Silence {
    get {return _union_1_;}
    set {_union_1_ = value;}
  }

  public byte[] ToBytes() {
    byte[] _cgen_result_ = new byte[ByteLength()];
    WriteTo(_cgen_result_, 0);
    return _cgen_result_;
  }

  public int WriteTo(byte[] buffer, int offset) {
    offset = MessageCodec2.WriteMessage(buffer, offset, Kind);
    // Kinds other than the two below have no payload, so the encoded message is the kind byte
    // alone.
    switch(Kind) {
    case MessageCodec2.LPMessage.LP_NetworkJoinNotify:
      offset = PrimitiveCodec.WriteByte(buffer, offset, Position);
      break;
    case MessageCodec2.LPMessage.LP_SilenceNotifies:
      offset = Silence.WriteTo(buffer, offset);
      break;
    }
    return offset;
  }

  public static ProtocolMessage FromBytes(byte[] buffer) {
    ProtocolMessage _cgen_result_ = new ProtocolMessage();
    _cgen_result_.ReadFrom(buffer, 0);
    return _cgen_result_;
  }

  public int ReadFrom(byte[] buffer, int offset) {
    // The kind byte must be read first, because the switch below uses it to choose which payload
    // follows.
    offset = MessageCodec2.ReadMessage(buffer, offset, out msg_);
    switch(Kind) {
    case MessageCodec2.LPMessage.LP_NetworkJoinNotify:
      offset = PrimitiveCodec.ReadByte(buffer, offset, out _union_);
      break;
    case MessageCodec2.LPMessage.LP_SilenceNotifies:
      offset = Silence.ReadFrom(buffer, offset);
      break;
    }
    return offset;
  }

  public int ByteLength() {
    int _cgen_result_ = 0;
    _cgen_result_ = _cgen_result_ + MessageCodec2.MessageLength(Kind);
    switch(Kind) {
    case MessageCodec2.LPMessage.LP_NetworkJoinNotify:
      // For example, Kind LP_NetworkJoinNotify with Position 5 gives a length of 2, encoded as
      // 0x09 0x05.
      _cgen_result_ = _cgen_result_ + 1;
      break;
    case MessageCodec2.LPMessage.LP_SilenceNotifies:
      _cgen_result_ = _cgen_result_ + Silence.ByteLength();
      break;
    }
    return _cgen_result_;
  }

  public override string ToString() {
    string _cgen_result_ = "{";
    _cgen_result_ = _cgen_result_ + "msg: ";
    _cgen_result_ = _cgen_result_ + msg_.ToString();
    _cgen_result_ = _cgen_result_ + ", ";
    // For kinds without a payload, the output keeps the trailing separator, as in "{msg:
    // LP_WhosOutThere, }" followed by a newline.
    switch(Kind) {
    case MessageCodec2.LPMessage.LP_NetworkJoinNotify:
      _cgen_result_ = _cgen_result_ + "position: ";
      _cgen_result_ = _cgen_result_ + Position.ToString();
      break;
    case MessageCodec2.LPMessage.LP_SilenceNotifies:
      _cgen_result_ = _cgen_result_ + "silence: ";
      _cgen_result_ = _cgen_result_ + Silence.ToString();
      break;
    }
    _cgen_result_ = _cgen_result_ + "}\n";
    return _cgen_result_;
  }
}
