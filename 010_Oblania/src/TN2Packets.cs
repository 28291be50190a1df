/// <summary>
/// Binary codecs for a set of packets: each class writes its fields into a byte array at a given
/// offset and reads them back in the same order. Every class pairs SerialLength, which adds up
/// fixed widths and nested lengths, with Serialize, which ToByteArray runs on a buffer of exactly
/// that size. Deserialize is what Parse runs on a freshly built default instance. Offsets are
/// threaded through every call: each write or read takes the current offset and returns the next
/// one, so fields must be read in the order they were written. DutPacket and TesterPacket write an
/// opcode first and then only the payload object its switch case selects; the payload classes above
/// them are those nested bodies, and Read24VdcResponsePayload is a single unsigned 32-bit reading.
/// </summary>
public class Read24VdcResponsePayload : IEnvelopeCodec {
	uint dcReading;
	public  uint DcReading {
		get {
			return dcReading;
		}
		set {
			dcReading = value;
		}
	}
	public Read24VdcResponsePayload () {}
	public Read24VdcResponsePayload (
		uint dcReading
	) {
		this.dcReading = dcReading;
	}
    /// <summary>
    /// SerialLength sizes the array, so it and Serialize must describe the same layout; here that
    /// is always 4 bytes, whatever the reading.
    /// </summary>
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Returns the offset just past the value, e.g. offset 6 comes back as 10; the caller must
    /// leave 4 bytes free from offset.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer,offset,DcReading);
        return offset;
    }

    public static Read24VdcResponsePayload Parse(byte[] data) {
        return Parse(data,0);
    }
    
    /// <summary>
    /// The offset returned by Deserialize is dropped here, so a caller that needs to know where the
    /// next field starts must call Deserialize directly.
    /// </summary>
    public static Read24VdcResponsePayload Parse(byte[] data, int offset) {
        Read24VdcResponsePayload payload = new Read24VdcResponsePayload();
        payload.Deserialize(data,offset);
        return payload;
    }

    public int Deserialize(byte[] buffer, int offset) {
        // Reads straight into the backing field through out, without going through the DcReading
        // setter.
        offset = PrimitiveCodec.ReadUInt32(buffer,offset,out dcReading);
        return offset;
    }

    public int SerialLength() {
        int length = 0;
        length+=4;
        return length;
    }

  public override string ToString() {
    string text = "{";
    text+="dcReading: ";
    // "x8" pads to eight lowercase hex digits, e.g. 26 prints as 0x0000001a.
    text+="0x" + DcReading.ToString("x8") + "";
    // The closing newline stays in the text when a parent packet's ToString embeds this one.
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Reply body made of a response status followed by one button byte and one switch byte.
/// </summary>
public class ButtonAndSwitchTestQueryResponsePayload : IEnvelopeCodec {
	N2TesterProtocol.TN2TesterPacketResponseStatus status;
	byte buttonResults;
	byte switchResults;
	public  N2TesterProtocol.TN2TesterPacketResponseStatus Status {
		get {
			return status;
		}
		set {
			status = value;
		}
	}
	public  byte ButtonResults {
		get {
			return buttonResults;
		}
		set {
			buttonResults = value;
		}
	}
	public  byte SwitchResults {
		get {
			return switchResults;
		}
		set {
			switchResults = value;
		}
	}
	public ButtonAndSwitchTestQueryResponsePayload () {}
	public ButtonAndSwitchTestQueryResponsePayload (
		N2TesterProtocol.TN2TesterPacketResponseStatus status, 
		byte buttonResults, 
		byte switchResults
	) {
		this.status = status;
		this.buttonResults = buttonResults;
		this.switchResults = switchResults;
	}
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    public int Serialize(byte[] buffer, int offset) {
        // The status goes first, and its width is decided by N2TesterProtocol; SerialLength asks
        // the same helper about the same value so the buffer size and the bytes written agree.
        offset = N2TesterProtocol.WriteTesterPacketResponseStatus(buffer,offset,Status);
        offset = PrimitiveCodec.WriteByte(buffer,offset,ButtonResults);
        offset = PrimitiveCodec.WriteByte(buffer,offset,SwitchResults);
        return offset;
    }

    public static ButtonAndSwitchTestQueryResponsePayload Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static ButtonAndSwitchTestQueryResponsePayload Parse(byte[] data, int offset) {
        ButtonAndSwitchTestQueryResponsePayload payload = new ButtonAndSwitchTestQueryResponsePayload();
        payload.Deserialize(data,offset);
        return payload;
    }

    public int Deserialize(byte[] buffer, int offset) {
        // The status must be decoded before the two bytes, matching the write order in Serialize;
        // reading in another order would shift every later field.
        offset = N2TesterProtocol.ReadTesterPacketResponseStatus(buffer,offset,out status);
        offset = PrimitiveCodec.ReadByte(buffer,offset,out buttonResults);
        offset = PrimitiveCodec.ReadByte(buffer,offset,out switchResults);
        return offset;
    }

    public int SerialLength() {
        int length = 0;
        // The total depends on the current status value: if the helper reports 1 byte for it, the
        // payload is 1 + 1 + 1 = 3 bytes.
        length+=N2TesterProtocol.GetTesterPacketResponseStatusSize(Status);
        length+=1;
        length+=1;
        return length;
    }

  public override string ToString() {
    string text = "{";
    text+="status: ";
    text+=Status + "";
    text+=", ";
    text+="buttonResults: ";
    // "x2" pads a byte to two hex digits, e.g. 5 prints as 0x05.
    text+="0x" + ButtonResults.ToString("x2") + "";
    text+=", ";
    text+="switchResults: ";
    text+="0x" + SwitchResults.ToString("x2") + "";
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Body made of two nested codec objects back to back, the serial number first and the aux board
/// version second; its size is the sum of their own sizes.
/// </summary>
public class SerialAndAuxVersionPayload : IEnvelopeCodec {
	SerialNumberInfo serialNumber;
	FirmwareVersion auxBoardVersion;
	public  SerialNumberInfo SerialNumber {
		get {
			return serialNumber;
		}
		set {
			serialNumber = value;
		}
	}
	public  FirmwareVersion AuxBoardVersion {
		get {
			return auxBoardVersion;
		}
		set {
			auxBoardVersion = value;
		}
	}
	/// <summary>
	/// Both nested objects are created here because Deserialize reads into the existing instances
	/// rather than making new ones; Parse depends on this.
	/// </summary>
	public SerialAndAuxVersionPayload () {
		this.serialNumber = new SerialNumberInfo();
		this.auxBoardVersion = new FirmwareVersion();
	}
	/// <summary>
	/// The given objects are stored as they are; if either is null, Serialize, Deserialize and
	/// SerialLength throw when they reach it.
	/// </summary>
	public SerialAndAuxVersionPayload (
		SerialNumberInfo serialNumber, 
		FirmwareVersion auxBoardVersion
	) {
		this.serialNumber = serialNumber;
		this.auxBoardVersion = auxBoardVersion;
	}
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    public int Serialize(byte[] buffer, int offset) {
        // The serial number is written first, and the offset it returns is where the version
        // starts; Deserialize must keep this order.
        offset = SerialNumber.Serialize(buffer,offset);
        offset = AuxBoardVersion.Serialize(buffer,offset);
        return offset;
    }

    public static SerialAndAuxVersionPayload Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static SerialAndAuxVersionPayload Parse(byte[] data, int offset) {
        SerialAndAuxVersionPayload payload = new SerialAndAuxVersionPayload();
        payload.Deserialize(data,offset);
        return payload;
    }

    public int Deserialize(byte[] buffer, int offset) {
        // The offset after the serial number becomes the start of the version, so a wrong length
        // from the first read moves the second.
        offset = SerialNumber.Deserialize(buffer,offset);
        offset = AuxBoardVersion.Deserialize(buffer,offset);
        return offset;
    }

    /// <summary>
    /// Recomputed from the nested objects on every call, so it follows whatever they currently
    /// hold.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length+=SerialNumber.SerialLength();
        length+=AuxBoardVersion.SerialLength();
        return length;
    }

  public override string ToString() {
    string text = "{";
    text+="serialNumber: ";
    text+=SerialNumber + "";
    text+=", ";
    text+="expectedAuxBoardVersion: ";
    text+=AuxBoardVersion + "";
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Body made of a 4-byte bitmask followed by a MacInfo object.
/// </summary>
public class TestResultsPayload : IEnvelopeCodec {
	uint testResultsBitMask;
	MacInfo macAddress;
	public  uint TestResultsBitMask {
		get {
			return testResultsBitMask;
		}
		set {
			testResultsBitMask = value;
		}
	}
	public  MacInfo MacAddress {
		get {
			return macAddress;
		}
		set {
			macAddress = value;
		}
	}
	/// <summary>
	/// Only the MacInfo is created, so Deserialize has an object to read into; the bitmask stays 0
	/// until it is set or read.
	/// </summary>
	public TestResultsPayload () {
		this.macAddress = new MacInfo();
	}
	public TestResultsPayload (
		uint testResultsBitMask, 
		MacInfo macAddress
	) {
		this.testResultsBitMask = testResultsBitMask;
		this.macAddress = macAddress;
	}
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    public int Serialize(byte[] buffer, int offset) {
        // The bitmask takes exactly 4 bytes, so the MAC starts at offset + 4.
        offset = PrimitiveCodec.WriteUInt32(buffer,offset,TestResultsBitMask);
        offset = MacAddress.Serialize(buffer,offset);
        return offset;
    }

    public static TestResultsPayload Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static TestResultsPayload Parse(byte[] data, int offset) {
        TestResultsPayload payload = new TestResultsPayload();
        payload.Deserialize(data,offset);
        return payload;
    }

    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer,offset,out testResultsBitMask);
        // Reads into the MacInfo already held by this instance and continues from the offset the
        // bitmask read returned.
        offset = MacAddress.Deserialize(buffer,offset);
        return offset;
    }

    /// <summary>
    /// The 4 bytes of the bitmask plus the MAC's own length; if MacInfo reports 6, the payload is
    /// 10 bytes.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length+=4;
        length+=MacAddress.SerialLength();
        return length;
    }

  public override string ToString() {
    string text = "{";
    text+="testResultsBitMask: ";
    text+="0x" + TestResultsBitMask.ToString("x8") + "";
    text+=", ";
    text+="mac: ";
    text+=MacAddress + "";
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Two-byte body, button result then switch result, with no status field in front of them.
/// </summary>
public class ButtonAndSwitchTestResponsePayload : IEnvelopeCodec {
	byte buttonResults;
	byte switchResults;
	public  byte ButtonResults {
		get {
			return buttonResults;
		}
		set {
			buttonResults = value;
		}
	}
	public  byte SwitchResults {
		get {
			return switchResults;
		}
		set {
			switchResults = value;
		}
	}
	public ButtonAndSwitchTestResponsePayload () {}
	public ButtonAndSwitchTestResponsePayload (
		byte buttonResults, 
		byte switchResults
	) {
		this.buttonResults = buttonResults;
		this.switchResults = switchResults;
	}
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Each byte advances the offset by one, so writing at offset 10 returns 12.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteByte(buffer,offset,ButtonResults);
        offset = PrimitiveCodec.WriteByte(buffer,offset,SwitchResults);
        return offset;
    }

    public static ButtonAndSwitchTestResponsePayload Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static ButtonAndSwitchTestResponsePayload Parse(byte[] data, int offset) {
        ButtonAndSwitchTestResponsePayload payload = new ButtonAndSwitchTestResponsePayload();
        payload.Deserialize(data,offset);
        return payload;
    }

    /// <summary>
    /// Reads the button byte before the switch byte, mirroring Serialize.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadByte(buffer,offset,out buttonResults);
        offset = PrimitiveCodec.ReadByte(buffer,offset,out switchResults);
        return offset;
    }

    /// <summary>
    /// Always 2, since both fields are single bytes.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length+=1;
        length+=1;
        return length;
    }

  public override string ToString() {
    string text = "{";
    text+="buttonResults: ";
    text+="0x" + ButtonResults.ToString("x2") + "";
    text+=", ";
    text+="switchResults: ";
    text+="0x" + SwitchResults.ToString("x2") + "";
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Packet that starts with an opcode and then carries one of three payloads; the opcode alone
/// decides which field is encoded, measured and printed.
/// </summary>
public class DutPacket : IDatagramCodec {
	N2TesterProtocol.TN2DUTOpcode opcode;
	/// <summary>
	/// Used only when the opcode is kN2DUTOpcode_test.
	/// </summary>
	SerialAndAuxVersionPayload test;

	/// <summary>
	/// Used only when the opcode is kN2DUTOpcode_testResponse.
	/// </summary>
	TestResultsPayload testResponse;

	/// <summary>
	/// Used only when the opcode is kN2DUTOpcode_buttonAndSwitchTestResponse.
	/// </summary>
	ButtonAndSwitchTestResponsePayload buttonAndSwitchTestResponse;

	public  N2TesterProtocol.TN2DUTOpcode Opcode {
		get {
			return opcode;
		}
		set {
			opcode = value;
		}
	}
	public  SerialAndAuxVersionPayload Test {
		get {
			return test;
		}
		set {
			test = value;
		}
	}

	public  TestResultsPayload TestResponse {
		get {
			return testResponse;
		}
		set {
			testResponse = value;
		}
	}

	public  ButtonAndSwitchTestResponsePayload ButtonAndSwitchTestResponse {
		get {
			return buttonAndSwitchTestResponse;
		}
		set {
			buttonAndSwitchTestResponse = value;
		}
	}

	/// <summary>
	/// All three payloads are created so that Deserialize can fill whichever one the incoming
	/// opcode selects.
	/// </summary>
	public DutPacket () {
		this.test = new SerialAndAuxVersionPayload();

		this.testResponse = new TestResultsPayload();

		this.buttonAndSwitchTestResponse = new ButtonAndSwitchTestResponsePayload();
	}

	/// <summary>
	/// Only this payload is set and the other two stay null, so opcode must be kN2DUTOpcode_test
	/// for Serialize and SerialLength to reach a non-null field.
	/// </summary>
	public DutPacket (
		N2TesterProtocol.TN2DUTOpcode opcode, 
		SerialAndAuxVersionPayload test
	) {
		this.opcode = opcode;
		this.test = test;
	}

	/// <summary>
	/// Leaves the other payloads null; opcode must be kN2DUTOpcode_testResponse.
	/// </summary>
	public DutPacket (
		N2TesterProtocol.TN2DUTOpcode opcode, 
		TestResultsPayload testResponse
	) {
		this.opcode = opcode;
		this.testResponse = testResponse;
	}

	/// <summary>
	/// Leaves the other payloads null; opcode must be kN2DUTOpcode_buttonAndSwitchTestResponse.
	/// </summary>
	public DutPacket (
		N2TesterProtocol.TN2DUTOpcode opcode, 
		ButtonAndSwitchTestResponsePayload buttonAndSwitchTestResponse
	) {
		this.opcode = opcode;
		this.buttonAndSwitchTestResponse = buttonAndSwitchTestResponse;
	}

    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// The opcode is written first; the switch has no default, so an opcode outside the three cases
    /// produces a packet holding the opcode alone.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        offset = N2TesterProtocol.WriteDutOpcode(buffer,offset,Opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_test:
                offset = Test.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
                offset = TestResponse.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
                offset = ButtonAndSwitchTestResponse.Serialize(buffer,offset);
                break;
        }
        return offset;
    }

    public static DutPacket Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static DutPacket Parse(byte[] data, int offset) {
        DutPacket packet = new DutPacket();
        packet.Deserialize(data,offset);
        return packet;
    }

    /// <summary>
    /// The opcode is read before the payload is chosen; the two payloads that are not selected keep
    /// whatever they held before.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        offset = N2TesterProtocol.ReadDutOpcode(buffer,offset,out opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_test:
                offset = Test.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
                offset = TestResponse.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
                offset = ButtonAndSwitchTestResponse.Deserialize(buffer,offset);
                break;
        }
        return offset;
    }

    /// <summary>
    /// Must take the same branch as Serialize. For example, a testResponse opcode gives the
    /// opcode's size plus 4 plus the MAC's length, while an unlisted opcode gives the opcode's size
    /// only.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length+=N2TesterProtocol.GetDutOpcodeSize(Opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_test:
                length+=Test.SerialLength();
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
                length+=TestResponse.SerialLength();
                break;
            case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
                length+=ButtonAndSwitchTestResponse.SerialLength();
                break;
        }
        return length;
    }

  /// <summary>
  /// Prints only the payload the opcode selects; an opcode outside the cases leaves ", " just
  /// before the closing brace.
  /// </summary>
  public override string ToString() {
    string text = "{";
    text+="opcode: ";
    text+=Opcode + "";
    text+=", ";
    switch(Opcode) {
        case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_test:text+="n2Test: " + Test + "";
            break;
        case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:text+="n2TestResponse: " + TestResponse + "";
            break;
        case N2TesterProtocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:text+="buttonAndSwitchTestResponse: " + ButtonAndSwitchTestResponse + "";
            break;
    }
    text+="}\n";
    return text;
  }
}

/// <summary>
/// Packet that starts with an opcode and then carries at most one payload. Six opcodes select a
/// payload object, and four are listed as carrying nothing after the opcode. It also works as an
/// IFieldSerializer by forwarding to its own codec methods.
/// </summary>
public class TesterPacket : IStreamCodec, IFieldSerializer {
	N2TesterProtocol.TN2TesterPacketOpcode opcode;
	TesterStatusResponse statusResponse;
	OnOffCommand powerDut;
	AuxBoardIdentity startTest;
	TestResultsResponse testStatusQueryResponse;
	Read24VdcResponsePayload read24VdcResponse;
	ButtonAndSwitchTestQueryResponsePayload buttonAndSwitchTestQueryResponse;
	public  N2TesterProtocol.TN2TesterPacketOpcode Opcode {
		get {
			return opcode;
		}
		set {
			opcode = value;
		}
	}
	public  TesterStatusResponse StatusResponse {
		get {
			return statusResponse;
		}
		set {
			statusResponse = value;
		}
	}
	public  OnOffCommand PowerDut {
		get {
			return powerDut;
		}
		set {
			powerDut = value;
		}
	}
	public  AuxBoardIdentity StartTest {
		get {
			return startTest;
		}
		set {
			startTest = value;
		}
	}
	public  TestResultsResponse TestStatusQueryResponse {
		get {
			return testStatusQueryResponse;
		}
		set {
			testStatusQueryResponse = value;
		}
	}
	public  Read24VdcResponsePayload Read24VdcResponse {
		get {
			return read24VdcResponse;
		}
		set {
			read24VdcResponse = value;
		}
	}
	public  ButtonAndSwitchTestQueryResponsePayload ButtonAndSwitchTestQueryResponse {
		get {
			return buttonAndSwitchTestQueryResponse;
		}
		set {
			buttonAndSwitchTestQueryResponse = value;
		}
	}
	/// <summary>
	/// All six payloads are created so that Deserialize can fill the one the incoming opcode
	/// selects.
	/// </summary>
	public TesterPacket () {
		this.statusResponse = new TesterStatusResponse();
		this.powerDut = new OnOffCommand();
		this.startTest = new AuxBoardIdentity();
		this.testStatusQueryResponse = new TestResultsResponse();
		this.read24VdcResponse = new Read24VdcResponsePayload();
		this.buttonAndSwitchTestQueryResponse = new ButtonAndSwitchTestQueryResponsePayload();
	}
	/// <summary>
	/// Each constructor below sets one payload and leaves the other five null, so the opcode passed
	/// in must be the one whose case uses that payload.
	/// </summary>
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		TesterStatusResponse statusResponse
	) {
		this.opcode = opcode;
		this.statusResponse = statusResponse;
	}
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		OnOffCommand powerDut
	) {
		this.opcode = opcode;
		this.powerDut = powerDut;
	}
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		AuxBoardIdentity startTest
	) {
		this.opcode = opcode;
		this.startTest = startTest;
	}
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		TestResultsResponse testStatusQueryResponse
	) {
		this.opcode = opcode;
		this.testStatusQueryResponse = testStatusQueryResponse;
	}
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		Read24VdcResponsePayload read24VdcResponse
	) {
		this.opcode = opcode;
		this.read24VdcResponse = read24VdcResponse;
	}
	public TesterPacket (
		N2TesterProtocol.TN2TesterPacketOpcode opcode, 
		ButtonAndSwitchTestQueryResponsePayload buttonAndSwitchTestQueryResponse
	) {
		this.opcode = opcode;
		this.buttonAndSwitchTestQueryResponse = buttonAndSwitchTestQueryResponse;
	}
    public byte[] ToByteArray() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// The opcode goes first and then only the selected payload; the other payload objects are not
    /// touched.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        offset = N2TesterProtocol.WriteTesterPacketOpcode(buffer,offset,Opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
                offset = StatusResponse.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
                offset = PowerDut.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
                offset = StartTest.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
                offset = TestStatusQueryResponse.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
                offset = Read24VdcResponse.Serialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
                offset = ButtonAndSwitchTestQueryResponse.Serialize(buffer,offset);
                break;
            // These four opcodes carry no body, so the packet is the opcode alone, the same as an
            // opcode that matches no case.
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
                break;
        }
        return offset;
    }

    public static TesterPacket Parse(byte[] data) {
        return Parse(data,0);
    }
    
    public static TesterPacket Parse(byte[] data, int offset) {
        TesterPacket packet = new TesterPacket();
        packet.Deserialize(data,offset);
        return packet;
    }

    /// <summary>
    /// The opcode is decoded first and then decides which pre-built payload object reads the
    /// following bytes; nothing else is consumed for payloadless opcodes.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        offset = N2TesterProtocol.ReadTesterPacketOpcode(buffer,offset,out opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
                offset = StatusResponse.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
                offset = PowerDut.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
                offset = StartTest.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
                offset = TestStatusQueryResponse.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
                offset = Read24VdcResponse.Deserialize(buffer,offset);
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
                offset = ButtonAndSwitchTestQueryResponse.Deserialize(buffer,offset);
                break;
            // Nothing follows the opcode for these four, so the returned offset sits just past the
            // opcode.
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
                break;
        }
        return offset;
    }

    /// <summary>
    /// Must follow the same branches as Serialize, or ToByteArray would allocate the wrong size.
    /// For example, read24VDCResponse gives the opcode's size plus 4, while read24VDC gives the
    /// opcode's size alone.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length+=N2TesterProtocol.GetTesterPacketOpcodeSize(Opcode);
        switch(Opcode) {
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
                length+=StatusResponse.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
                length+=PowerDut.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
                length+=StartTest.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
                length+=TestStatusQueryResponse.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
                length+=Read24VdcResponse.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
                length+=ButtonAndSwitchTestQueryResponse.SerialLength();
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
                break;
            case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
                break;
        }
        return length;
    }

  /// <summary>
  /// The four payloadless opcodes have no case here, so they print the opcode followed by ", " and
  /// the closing brace.
  /// </summary>
  public override string ToString() {
    string text = "{";
    text+="opcode: ";
    text+=Opcode + "";
    text+=", ";
    switch(Opcode) {
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:text+="statusResponse: " + StatusResponse + "";
            break;
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:text+="powerDUT: " + PowerDut + "";
            break;
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:text+="startTest: " + StartTest + "";
            break;
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:text+="testStatusQueryResponse: " + TestStatusQueryResponse + "";
            break;
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:text+="read24VDCResponse: " + Read24VdcResponse + "";
            break;
        case N2TesterProtocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:text+="buttonAndSwitchTestResponse: " + ButtonAndSwitchTestQueryResponse + "";
            break;
    }
    text+="}\n";
    return text;
  }

    // IFieldSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int WriteField(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int FieldLength() { return SerialLength(); }
    public int ReadField(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
