/// <summary>
/// Gathers the enums of a tester packet protocol, covering the tester's own packets and the
/// device-under-test opcodes, with static helpers that read, write, size and name each one. Every
/// value travels as a single byte. The readers take buffer[offset] and cast it, the writers keep
/// only the low eight bits, and each returns offset + 1 so calls can be chained field after field.
/// TestResultsResponse and TesterStatusResponse use the status reader and writer to encode their
/// first field.
/// </summary>
public class N2TesterProtocol : object {
  public N2TesterProtocol() {}
  /// <summary>
  /// No method in this class checks packets against this value.
  /// </summary>
  public const int MaxPacketLength = 60;

  /// <summary>
  /// Opcodes exchanged with the device under test: requests are even and each response is the next
  /// odd value, with 0xff set aside for errors.
  /// </summary>
  public enum TN2DUTOpcode {
    kN2DUTOpcode_test  = 0,
    kN2DUTOpcode_testResponse  = 1,
    kN2DUTOpcode_clearToken  = 2,
    kN2DUTOpcode_clearTokenResponse  = 3,
    kN2DUTOpcode_buttonAndSwitchTest  = 4,
    kN2DUTOpcode_buttonAndSwitchTestResponse  = 5,
    kN2DUTOpcode_error  = 0xff
  };


  /// <summary>
  /// Tester packet opcodes, numbered 0 to 11 without gaps, so any byte above 11 read from the wire
  /// has no named member.
  /// </summary>
  public enum TN2TesterPacketOpcode {
    kN2TesterPacketOpcode_statusResponse  = 0,
    kN2TesterPacketOpcode_powerDUT  = 1,
    kN2TesterPacketOpcode_startTest  = 2,
    kN2TesterPacketOpcode_testStatusQuery  = 3,
    kN2TesterPacketOpcode_testStatusQueryResponse  = 4,
    kN2TesterPacketOpcode_clearToken  = 5,
    kN2TesterPacketOpcode_clearTokenStatusQuery  = 6,
    kN2TesterPacketOpcode_read24VDC  = 7,
    kN2TesterPacketOpcode_read24VDCResponse  = 8,
    kN2TesterPacketOpcode_beginButtonAndSwitchTest  = 9,
    kN2TesterPacketOpcode_buttonAndSwitchTestQuery  = 10,
    kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse  = 11
  };
  /// <summary>
  /// Reads one byte and casts it without checking that it names a member: a byte of 0x20 yields the
  /// value 32, which TesterPacketOpcodeName reports as unknown. Shifting a zeroed x by eight before
  /// the OR has no effect, so the result is just the byte.
  /// </summary>
  public static int ReadTesterPacketOpcode(byte[] buffer, int offset, out TN2TesterPacketOpcode value) {
    uint x = 0;
    x = (x << 8) | buffer[offset];
    value = (TN2TesterPacketOpcode)x;
    return offset + 1;
  }
  /// <summary>
  /// Writes only the low byte of the value; every defined opcode fits in it, so nothing is lost for
  /// named members.
  /// </summary>
  public static int WriteTesterPacketOpcode(byte[] buffer, int offset, TN2TesterPacketOpcode value) {
    uint x = (uint)value;
    buffer[offset] = (byte)((x >> 0) & 0xff);
    return offset + 1;
  }
  public static int GetTesterPacketOpcodeSize(TN2TesterPacketOpcode value) => 1;
  /// <summary>
  /// Maps each defined member to its own identifier text, and any other value, such as one cast
  /// from an unexpected byte, to "unknown".
  /// </summary>
  public static string TesterPacketOpcodeName(TN2TesterPacketOpcode value) {
    switch (value) {
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse: return "kN2TesterPacketOpcode_statusResponse";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT: return "kN2TesterPacketOpcode_powerDUT";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest: return "kN2TesterPacketOpcode_startTest";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery: return "kN2TesterPacketOpcode_testStatusQuery";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse: return "kN2TesterPacketOpcode_testStatusQueryResponse";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken: return "kN2TesterPacketOpcode_clearToken";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery: return "kN2TesterPacketOpcode_clearTokenStatusQuery";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC: return "kN2TesterPacketOpcode_read24VDC";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse: return "kN2TesterPacketOpcode_read24VDCResponse";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_beginButtonAndSwitchTest: return "kN2TesterPacketOpcode_beginButtonAndSwitchTest";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQuery: return "kN2TesterPacketOpcode_buttonAndSwitchTestQuery";
      case TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse: return "kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse";
    }
    return "unknown";
  }


  /// <summary>
  /// Result codes reported by the tester: 0 for success, and 1 to 7 for busy, checksum, length,
  /// opcode and general errors.
  /// </summary>
  public enum TN2TesterPacketResponseStatus {
    kN2TesterPacketResponseStatus_success  = 0,
    kN2TesterPacketResponseStatus_txBusy  = 1,
    kN2TesterPacketResponseStatus_rxBusy  = 2,
    kN2TesterPacketResponseStatus_dutCRCError  = 3,
    kN2TesterPacketResponseStatus_rxCRCError  = 4,
    kN2TesterPacketResponseStatus_rxLenError  = 5,
    kN2TesterPacketResponseStatus_rxOpcodeError  = 6,
    kN2TesterPacketResponseStatus_error  = 7
  };
  /// <summary>
  /// Same single-byte read as ReadTesterPacketOpcode; a byte above 7 gives an unnamed status that
  /// the name lookup reports as unknown.
  /// </summary>
  public static int ReadTesterPacketResponseStatus(byte[] buffer, int offset, out TN2TesterPacketResponseStatus value) {
    uint x = 0;
    x = (x << 8) | buffer[offset];
    value = (TN2TesterPacketResponseStatus)x;
    return offset + 1;
  }
  public static int WriteTesterPacketResponseStatus(byte[] buffer, int offset, TN2TesterPacketResponseStatus value) {
    uint x = (uint)value;
    buffer[offset] = (byte)((x >> 0) & 0xff);
    return offset + 1;
  }
  public static int GetTesterPacketResponseStatusSize(TN2TesterPacketResponseStatus value) => 1;
  public static string TesterPacketResponseStatusName(TN2TesterPacketResponseStatus value) {
    switch (value) {
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_success: return "kN2TesterPacketResponseStatus_success";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_txBusy: return "kN2TesterPacketResponseStatus_txBusy";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxBusy: return "kN2TesterPacketResponseStatus_rxBusy";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_dutCRCError: return "kN2TesterPacketResponseStatus_dutCRCError";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxCRCError: return "kN2TesterPacketResponseStatus_rxCRCError";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxLenError: return "kN2TesterPacketResponseStatus_rxLenError";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxOpcodeError: return "kN2TesterPacketResponseStatus_rxOpcodeError";
      case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_error: return "kN2TesterPacketResponseStatus_error";
    }
    return "unknown";
  }

  
  /// <summary>
  /// Single-byte read of a device opcode; the cast accepts any of the 256 byte values, while only 0
  /// to 5 and 0xff have names.
  /// </summary>
  public static int ReadDutOpcode(byte[] buffer, int offset, out TN2DUTOpcode value) {
    uint x = 0;
    x = (x << 8) | buffer[offset];
    value = (TN2DUTOpcode)x;
    return offset + 1;
  }
  /// <summary>
  /// The mask keeps the low byte, so kN2DUTOpcode_error is written as 0xff and reads back as the
  /// same member.
  /// </summary>
  public static int WriteDutOpcode(byte[] buffer, int offset, TN2DUTOpcode value) {
    uint x = (uint)value;
    buffer[offset] = (byte)((x >> 0) & 0xff);
    return offset + 1;
  }
  public static int GetDutOpcodeSize(TN2DUTOpcode value) => 1;
  public static string DutOpcodeName(TN2DUTOpcode value) {
    switch (value) {
      case TN2DUTOpcode.kN2DUTOpcode_test: return "kN2DUTOpcode_test";
      case TN2DUTOpcode.kN2DUTOpcode_testResponse: return "kN2DUTOpcode_testResponse";
      case TN2DUTOpcode.kN2DUTOpcode_clearToken: return "kN2DUTOpcode_clearToken";
      case TN2DUTOpcode.kN2DUTOpcode_clearTokenResponse: return "kN2DUTOpcode_clearTokenResponse";
      case TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTest: return "kN2DUTOpcode_buttonAndSwitchTest";
      case TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse: return "kN2DUTOpcode_buttonAndSwitchTestResponse";
      case TN2DUTOpcode.kN2DUTOpcode_error: return "kN2DUTOpcode_error";
    }
    return "unknown";
  }


  /// <summary>
  /// Each member is a bit position rather than a flag, so the matching mask bit is 1u &lt;&lt;
  /// (int)value. RelaySetTest, at position 2, corresponds to 0x4, and all six positions together
  /// make 0x3f.
  /// </summary>
  public enum TestResultBitShift {
    AuxBoardTest  = 0, // bit 0
    RelayClearTest  = 1, // bit 1
    RelaySetTest  = 2, // bit 2
    ButtonDefaultStateTest  = 3, // bit 3
    SwitchDefaultStateTest  = 4, // bit 4
    CmTestCheck  = 5  // bit 5
  };
  public static int ReadTestResultBitShift(byte[] buffer, int offset, out TestResultBitShift value) {
    uint x = 0;
    x = (x << 8) | buffer[offset];
    value = (TestResultBitShift)x;
    return offset + 1;
  }
  public static int WriteTestResultBitShift(byte[] buffer, int offset, TestResultBitShift value) {
    uint x = (uint)value;
    buffer[offset] = (byte)((x >> 0) & 0xff);
    return offset + 1;
  }
  public static int GetTestResultBitShiftSize(TestResultBitShift value) => 1;
  /// <summary>
  /// The returned names carry a kN2TestResultBitShift_ prefix and a lower-case first letter, so
  /// they differ from both the member names and the text given by the enum's own ToString.
  /// </summary>
  public static string TestResultBitShiftName(TestResultBitShift value) {
    switch (value) {
      case TestResultBitShift.AuxBoardTest: return "kN2TestResultBitShift_auxBoardTest";
      case TestResultBitShift.RelayClearTest: return "kN2TestResultBitShift_relayClearTest";
      case TestResultBitShift.RelaySetTest: return "kN2TestResultBitShift_relaySetTest";
      case TestResultBitShift.ButtonDefaultStateTest: return "kN2TestResultBitShift_buttonDefaultStateTest";
      case TestResultBitShift.SwitchDefaultStateTest: return "kN2TestResultBitShift_switchDefaultStateTest";
      case TestResultBitShift.CmTestCheck: return "kN2TestResultBitShift_cmTestCheck";
    }
    return "unknown";
  }


}
