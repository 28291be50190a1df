/// <summary>
/// Tester reply made up only of a status code, encoded as a single byte by the N2TesterProtocol
/// status helpers. Serialize writes it, Deserialize reads it back into the same field, and
/// SerialLength always returns 1, so the parameterless Serialize yields a one-byte array. A new
/// instance defaults to status 0, kN2TesterPacketResponseStatus_success.
/// </summary>
public class TesterStatusResponse : IEnvelopeCodec {
  private N2TesterProtocol.TN2TesterPacketResponseStatus status;

  public N2TesterProtocol.TN2TesterPacketResponseStatus Status {
    get {
        return this.status;
    }
    set {
        this.status = value;
    }
  }

  public TesterStatusResponse() {
  }

  public TesterStatusResponse(N2TesterProtocol.TN2TesterPacketResponseStatus status) {
    this.status = status;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  public int Serialize(byte[] buffer, int offset) {
    offset = N2TesterProtocol.WriteTesterPacketResponseStatus(buffer, offset, this.Status);
    return offset;
  }

  public static TesterStatusResponse Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static TesterStatusResponse DeserializeFrom(byte[] data, int offset) {
    TesterStatusResponse o = new TesterStatusResponse();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = N2TesterProtocol.ReadTesterPacketResponseStatus(buffer, offset, out this.status);
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b += N2TesterProtocol.GetTesterPacketResponseStatusSize(this.Status);
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "status: ";
    // Prints the enum member name, or the bare number for a byte outside 0 to 7.
    v += this.Status.ToString();
    v += "}\n";
    return v;
  }
}
