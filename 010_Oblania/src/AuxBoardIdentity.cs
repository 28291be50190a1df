/// <summary>
/// Pairs an expected firmware version with a serial number and encodes them back to back as one
/// record. The version's bytes come first, then the serial number's length-prefixed bytes.
/// Serialize, Deserialize and SerialLength each delegate to the two members in that same order and
/// pass the running offset from one to the next. When a field is added or reordered, all three must
/// change together.
/// </summary>
public class AuxBoardIdentity : IEnvelopeCodec {
  private FirmwareVersion expectedAuxBoardVersion;
  private SerialNumberInfo serialNumber;

  public FirmwareVersion ExpectedAuxBoardVersion {
    get {
        return this.expectedAuxBoardVersion;
    }
    set {
        this.expectedAuxBoardVersion = value;
    }
  }

  public SerialNumberInfo SerialNumber {
    get {
        return this.serialNumber;
    }
    set {
        this.serialNumber = value;
    }
  }

  /// <summary>
  /// Both members start as fresh objects because Deserialize fills them in place; without them,
  /// DeserializeFrom would call Deserialize on null.
  /// </summary>
  public AuxBoardIdentity() {
    this.expectedAuxBoardVersion = new FirmwareVersion();
    this.serialNumber = new SerialNumberInfo();
  }

  public AuxBoardIdentity(FirmwareVersion expectedAuxBoardVersion, SerialNumberInfo serialNumber) {
    this.expectedAuxBoardVersion = expectedAuxBoardVersion;
    this.serialNumber = serialNumber;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  /// <summary>
  /// Returns the offset just past the serial number, so a caller embedding this record can keep
  /// writing from there.
  /// </summary>
  public int Serialize(byte[] buffer, int offset) {
    offset = this.ExpectedAuxBoardVersion.Serialize(buffer, offset);
    offset = this.SerialNumber.Serialize(buffer, offset);
    return offset;
  }

  public static AuxBoardIdentity Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static AuxBoardIdentity DeserializeFrom(byte[] data, int offset) {
    AuxBoardIdentity o = new AuxBoardIdentity();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = this.ExpectedAuxBoardVersion.Deserialize(buffer, offset);
    offset = this.SerialNumber.Deserialize(buffer, offset);
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b += this.ExpectedAuxBoardVersion.SerialLength();
    b += this.SerialNumber.SerialLength();
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "expectedAuxBoardVersion: ";
    v += this.ExpectedAuxBoardVersion.ToString();
    v += ", ";
    v += "serialNumber: ";
    v += this.SerialNumber.ToString();
    v += "}\n";
    return v;
  }
}
