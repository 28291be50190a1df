/// <summary>
/// Wraps a single command byte and encodes it as exactly one byte. Serialize writes it at the given
/// offset, Deserialize reads it back, and SerialLength is fixed at 1, so the parameterless
/// Serialize returns a one-byte array. ToString labels the field onOrOff and prints it as two hex
/// digits, for example 0x01.
/// </summary>
public class OnOffCommand : IEnvelopeCodec {
  private byte onOff;

  public byte OnOff {
    get {
        return this.onOff;
    }
    set {
        this.onOff = value;
    }
  }

  public OnOffCommand() {
  }

  public OnOffCommand(byte onOff) {
    this.onOff = onOff;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  public int Serialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.WriteByte(buffer, offset, this.OnOff);
    return offset;
  }

  public static OnOffCommand Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static OnOffCommand DeserializeFrom(byte[] data, int offset) {
    OnOffCommand o = new OnOffCommand();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.ReadByte(buffer, offset, out this.onOff);
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b++;
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "onOrOff: ";
    v += "0x" + this.OnOff.ToString("x2");
    v += "}\n";
    return v;
  }
}
