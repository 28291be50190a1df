/// <summary>
/// Tester reply carrying a status, a 32-bit test-result mask and a MAC address, encoded in that
/// order. That is one status byte, four mask bytes, then the MAC's length byte and up to eight
/// address bytes. Serialize, Deserialize and SerialLength walk the fields in the same order. The
/// encoded size therefore ranges from 6 bytes for an empty MAC to 14 for a full one.
/// </summary>
public class TestResultsResponse : IEnvelopeCodec {
  private N2TesterProtocol.TN2TesterPacketResponseStatus status;
  private uint testResultsBitMask;
  private MacInfo mac;

  public N2TesterProtocol.TN2TesterPacketResponseStatus Status {
    get {
        return this.status;
    }
    set {
        this.status = value;
    }
  }

  public uint TestResultsBitMask {
    get {
        return this.testResultsBitMask;
    }
    set {
        this.testResultsBitMask = value;
    }
  }

  public MacInfo Mac {
    get {
        return this.mac;
    }
    set {
        this.mac = value;
    }
  }

  public TestResultsResponse() {
    // Creates the MacInfo that Deserialize fills in place; status and mask start at zero, which
    // means success and no bits set.
    this.mac = new MacInfo();
  }

  public TestResultsResponse(N2TesterProtocol.TN2TesterPacketResponseStatus status, uint testResultsBitMask, MacInfo mac) {
    this.status = status;
    this.testResultsBitMask = testResultsBitMask;
    this.mac = mac;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  public int Serialize(byte[] buffer, int offset) {
    offset = N2TesterProtocol.WriteTesterPacketResponseStatus(buffer, offset, this.Status);
    offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.TestResultsBitMask);
    offset = this.Mac.Serialize(buffer, offset);
    return offset;
  }

  public static TestResultsResponse Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static TestResultsResponse DeserializeFrom(byte[] data, int offset) {
    TestResultsResponse o = new TestResultsResponse();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = N2TesterProtocol.ReadTesterPacketResponseStatus(buffer, offset, out this.status);
    offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.testResultsBitMask);
    offset = this.Mac.Deserialize(buffer, offset);
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b += N2TesterProtocol.GetTesterPacketResponseStatusSize(this.Status);
    // Four bytes for the mask, matching the WriteUInt32 call in Serialize.
    b += 4;
    b += this.Mac.SerialLength();
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "status: ";
    v += this.Status.ToString();
    v += ", ";
    v += "testResultsBitMask: ";
    // The mask prints as eight hex digits; for example, a mask of 63 prints as 0x0000003f.
    v += "0x" + this.TestResultsBitMask.ToString("x8");
    v += ", ";
    v += "mac: ";
    v += this.Mac.ToString();
    v += "}\n";
    return v;
  }
}
