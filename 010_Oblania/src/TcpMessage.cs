/// <summary>
/// Encodes a TCP message as an opcode, a fixed sixteen-byte security key, and one payload whose
/// type depends on the opcode. Encoding writes the three parts in that order and hands the payload
/// to its own Serialize. Decoding reads the opcode and key, then switches on the opcode to create
/// the matching payload class and lets it read the rest. The typed payload properties cast the
/// single stored payload with as, so each returns null unless the payload has that type.
/// </summary>
public class TcpMessage  {
  /// <summary>
  /// Matches the literal 16 used by every key loop below.
  /// </summary>
  public const uint SecurityKeyLength = 16;

  private EnumCodec.TcpOpcode opcode;
  private byte[] securityKey;
  /// <summary>
  /// One payload object per message; its concrete type must agree with Opcode, because ReadFrom
  /// picks the type from the opcode alone.
  /// </summary>
  private IFieldCodec payloads;

  public EnumCodec.TcpOpcode Opcode {
    get {
        return this.opcode;
    }
    set {
        this.opcode = value;
    }
  }

  public byte[] SecurityKey {
    get {
        return this.securityKey;
    }
    set {
        this.securityKey = value;
    }
  }

  public IFieldCodec Payloads {
    get {
        return this.payloads;
    }
    set {
        this.payloads = value;
    }
  }

  public SerialFramedCommand RemoteUsbPayload { get { return this.payloads as SerialFramedCommand; } }
  public BareLinkCommand InterpanPayload { get { return this.payloads as BareLinkCommand; } }
  public VerifiedInterpanCommand VerifiedInterpanPayload { get { return this.payloads as VerifiedInterpanCommand; } }
  /// <summary>
  /// Interpan and commit messages both carry a BareLinkCommand, so InterpanPayload and
  /// CommitMessagePayload return the same object for either opcode; the two multi properties behave
  /// the same way.
  /// </summary>
  public BareLinkCommand CommitMessagePayload { get { return this.payloads as BareLinkCommand; } }
  public SerialFramedLinkCommand KetranetPayload { get { return this.payloads as SerialFramedLinkCommand; } }
  public ApiRequest ApiRequestPayload { get { return this.payloads as ApiRequest; } }
  public ApiResponse ApiResponsePayload { get { return this.payloads as ApiResponse; } }
  public MultiPayloadHeader MultiRemoteUsbPayload { get { return this.payloads as MultiPayloadHeader; } }
  public MultiPayloadHeader MultiKetranetPayload { get { return this.payloads as MultiPayloadHeader; } }

  public TcpMessage() {
    // The default key buffer lets ReadFrom fill the sixteen bytes in place; Payloads stays null
    // until ReadFrom or the setter assigns one.
    this.securityKey = new byte[16];
  }

  public TcpMessage(EnumCodec.TcpOpcode opcode, byte[] securityKey, IFieldCodec payloads) {
    this.opcode = opcode;
    this.securityKey = securityKey;
    this.payloads = payloads;
  }


  public byte[] Serialize() {
    byte[] data = new byte[GetSerializedLength()];
    SerializeInto(data, 0);
    return data;
  }

  public int SerializeInto(byte[] buffer, int offset) {
    offset = EnumCodec.WriteTcpOpcode(buffer, offset, this.Opcode);
    // Exactly sixteen key bytes are written whatever the array's length, so SecurityKey needs at
    // least sixteen entries.
    for (int i = 0; i < 16; ++i) {
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.SecurityKey[i]);
    }
    offset = this.Payloads.Serialize(buffer, offset);
    return offset;
  }

  public static TcpMessage Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static TcpMessage DeserializeFrom(byte[] data, int offset) {
    TcpMessage o = new TcpMessage();
    o.ReadFrom(data, offset);
    return o;
  }

  public int ReadFrom(byte[] buffer, int offset) {
    offset = EnumCodec.ReadTcpOpcode(buffer, offset, out this.opcode);
    for (int i = 0; i < 16; ++i) {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out this.securityKey[i]);
    }
    // Opcodes not listed here leave Payloads unchanged and return the offset just past the key.
    switch (this.Opcode) {
        case EnumCodec.TcpOpcode.kTcpOpcode_RemoteUsb: {
            this.payloads = new SerialFramedCommand();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_Interpan: {
            this.payloads = new BareLinkCommand();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_VerifiedInterpan: {
            this.payloads = new VerifiedInterpanCommand();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_CommitMessage: {
            this.payloads = new BareLinkCommand();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_Ketranet: {
            this.payloads = new SerialFramedLinkCommand();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_APIRequest: {
            this.payloads = new ApiRequest();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_APIResponse: {
            this.payloads = new ApiResponse();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_MultiRemoteUsb: {
            this.payloads = new MultiPayloadHeader();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
        case EnumCodec.TcpOpcode.kTcpOpcode_MultiKetranet: {
            this.payloads = new MultiPayloadHeader();
            offset = this.Payloads.Deserialize(buffer, offset);
        } break;
    }
    return offset;
  }

  public int GetSerializedLength() {
    int b = 0;
    b += EnumCodec.TcpOpcodeSize(this.Opcode);
    // Opcode size plus the fixed key plus whatever the payload reports; for example, a one-byte
    // opcode with a 10-byte payload totals 27.
    b += 16;
    b += this.Payloads.SerialLength();
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "opcode: ";
    // Printed through the enum's own ToString, which gives the member name, or the number for an
    // undefined value.
    v += this.Opcode.ToString();
    v += ", ";
    v += "securityKey: ";
    string d = "[";
    for (int i = 0; i < 16; ++i)
    {
        v += d;
        v += "0x" + this.SecurityKey[i].ToString("x2");
        d = ", ";
    }
    v += "]";
    v += ", ";
    v += "tcp_payloads: ";
    v += this.Payloads.ToString();
    v += "}\n";
    return v;
  }
}
