/// <summary>
/// Holds one silence option and encodes it as a single byte through MessageCodec2's silence
/// helpers. It returns the advanced offset so that ProtocolMessage can chain it after the kind
/// byte. ToBytes sizes its array with ByteLength before writing, and FromBytes reads from offset 0.
/// </summary>
public class SilenceOptionPayload {
  private MessageCodec2.LPSilenceEnum option_;
  public MessageCodec2.LPSilenceEnum Option {
    get {return option_;}
    set {option_ = value;}
  }

  public byte[] ToBytes() {
    byte[] _cgen_result_ = new byte[ByteLength()];
    WriteTo(_cgen_result_, 0);
    return _cgen_result_;
  }

  public int WriteTo(byte[] buffer, int offset) {
    offset = MessageCodec2.WriteSilence(buffer, offset, Option);
    return offset;
  }

  public static SilenceOptionPayload FromBytes(byte[] buffer) {
    SilenceOptionPayload _cgen_result_ = new SilenceOptionPayload();
    _cgen_result_.ReadFrom(buffer, 0);
    return _cgen_result_;
  }

  public int ReadFrom(byte[] buffer, int offset) {
    // The value is read into the backing field because an out argument cannot target a property.
    offset = MessageCodec2.ReadSilence(buffer, offset, out option_);
    return offset;
  }

  public int ByteLength() {
    int _cgen_result_ = 0;
    _cgen_result_ = _cgen_result_ + MessageCodec2.SilenceLength(Option);
    return _cgen_result_;
  }

  public override string ToString() {
    string _cgen_result_ = "{";
    _cgen_result_ = _cgen_result_ + "option: ";
    // An unnamed value, such as one decoded from byte 7, prints as its number, because enum
    // ToString falls back to the number.
    _cgen_result_ = _cgen_result_ + Option.ToString();
    _cgen_result_ = _cgen_result_ + "}\n";
    return _cgen_result_;
  }
}
